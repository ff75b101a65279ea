/*
 * A main menu variant that turns off the Facebook login and invite buttons, keeps logout enabled,
 * and adds a Controls button raising ControlsHelp. The version label is anchored to the Controls
 * button, and the Controls text is set after the base menu's own labels on each localization
 * update.
 */
using Planet.Enums.View;
using Planet.Model.Options;
using Planet.Service.Localization;
using Planet.Tools.NGUIExtensions;
using Planet.View.Factory;
using Planet.View.Shared.DropDown.DropDownItem;
using Planet.View.UIRootInheritor;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Module;

namespace Planet.View.MainMenu.MainMenuView
{
    using TestableGameObject = Zenjector.TestableGameObject;

    internal class StandaloneMainMenuView : MainMenuView
    {
        [Specify("Buttons/Controls")]
        private UIButtonAdv _controlsButton;
    
        public StandaloneMainMenuView([Resource("Prefabs/View/MainMenu/MainMenu", ScenePath = ScenePath)] TestableGameObject obj, IUIRootInheritor uiRootInheritor, IOptions options, IPoolableFactory<IStringDropDownItem> dropDownItemFactory, ILocalizationService localizationService)
            : base(obj, uiRootInheritor, options, dropDownItemFactory, localizationService)
        {
            // These run after the base constructor has wired every button, so they override its
            // enabled states for this variant.
            FBLoginButton.Enabled = false;
            LogOutButton.Enabled = true;
            InviteButton.Enabled = false;
            _controlsButton.Enabled = true;
            _controlsButton.Clicked += () => OnButtonClicked(MainMenuActionType.ControlsHelp);
            VersionLabel.leftAnchor.target = _controlsButton.Background.cachedTransform;
        }

        protected override void UpdateLocalization()
        {
            base.UpdateLocalization();
            // Runs after the base update so the Controls label is refreshed together with the rest
            // of the menu.
            _controlsButton.Label.text = Planet.Enums.LangResources.Options.Controls;
        }
    }
}
