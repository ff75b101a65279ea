/*
 * Displays a single named sprite from the widget's atlas, keeping its anchor because SetAnchorNull
 * is turned off in the constructor. SetSprite always assigns the name, and in debug builds it also
 * logs a GUI error when the atlas has no sprite by that name.
 */
using Planet.Service.Localization;
using Planet.Tools;
using Planet.View.Game.HUD;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Module;

namespace Planet.View.Shared.SpriteDisplayer
{
    class SpriteDisplayerView : WidgetView, ISpriteDisplayerView
    {
        [Specify("Sprite")]
        private readonly UISprite _sprite = null;

        public SpriteDisplayerView([Resource("Prefabs/View/Shared/", ScenePath = "UIRoot/Shared")] TestableGameObject obj,
                                   ILocalizationService localizationService) : base(obj, localizationService)
        {
            SetAnchorNull = false;
        }

        public void SetSprite(string spriteName)
        {
            _sprite.spriteName = spriteName;

            // Release builds return here, before the atlas lookup, so a missing sprite goes
            // unreported outside debug builds.
            if (!DeviceInfo.IsDebugBuild)
            {
                return;
            }

            if (_sprite.atlas.GetSprite(spriteName) == null)
            {
                SLogger.LogError(SLogger.LogComponents.GUI, "Missing sprite " + spriteName + " in atlas " +
                                                            _sprite.atlas.name, false);
            }
        }
    }
}
