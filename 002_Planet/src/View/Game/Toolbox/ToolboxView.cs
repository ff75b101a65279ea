/*
 * Toolbox container view loaded from its prefab under the game UI root; the constructor activates
 * its game object so it is active once built.
 */
#region Usings

using Planet.Service.Localization;
using Zenjector;
using Zenjector.Module;

#endregion Usings

namespace Planet.View.Game.Toolbox
{
    internal class ToolboxView : View, IToolboxView
    {
        public ToolboxView([Resource("Prefabs/View/Game/Toolbox/Toolbox", ScenePath = "UIRoot/Game")] TestableGameObject obj,
            ILocalizationService localizationService) : base(obj, localizationService)
        {
            obj.SetActive(true);
        }
    }
}
