/*
 * Contract for the main menu controller. It raises events for menu button clicks, server
 * selection, escape, localization changes, game configuration mode choice and banner close. It
 * also holds the selected map list item and offers calls to clear, fade, update and close for a
 * server change. It builds on IInteractableViewController, which already brings IViewController
 * and IReleasable.
 */
using System;
using Planet.Enums.View;
using Planet.Model.View.GameConfiguration;
using Planet.View.MainMenu.MapSelect.MapSelectListItem;
using Zenjector.Interface;

namespace Planet.Controller
{
    public interface IMainMenuController : IInteractableViewController, IViewController, IReleasable
    {
        event Action CloseBannerButtonClicked;

        event Action EscapePressed;

        event Action<GameConfigurationMode> GameConfigurationModeSelected;

        event Action<MainMenuActionType> MainMenuButtonClicked;

        event Action SelectServer;

        event Action Shown;
        
        event Action<string> LocalizationChanged;

        IMapSelectListItem SelectedItem { get; set; }

        void Clear();

        void CloseToChangeServer();

        void FadeBackground();

        void SetFriendshipButtonNotificationState(bool state);
        
        void SetPreferSingleplayerMode(bool preferSingleplayerMode);

        void Update();
    }
}
