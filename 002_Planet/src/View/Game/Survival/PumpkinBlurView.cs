using Planet.Service.Localization;
using Planet.View.UIRootInheritor;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Module;

namespace Planet.View.Game.Survival
{
    /// <summary>
    /// The carved pumpkin seen from inside, stretched over the whole screen while a pumpkin is
    /// worn on the head.
    /// </summary>
    internal class PumpkinBlurView : View, IPumpkinBlurView
    {
        [Specify]
        private UITexture _texture;

        public PumpkinBlurView([Resource("Prefabs/View/Game/Survival/PumpkinBlur", ScenePath = "UIRoot/Game")] TestableGameObject obj,
            IUIRootInheritor rootInheritor, ILocalizationService localizationService) : base(obj, localizationService)
        {
            _texture.SetAnchor(rootInheritor.Transform);
        }
    }
}
