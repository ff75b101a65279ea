/*
 * Declares the options menu contract, with Show variants for in-game or menu use. Its events cover
 * closing, connection requests, nickname clicks and password changes, the last carrying two
 * strings.
 */
using System;
using Planet.Enums;
using Planet.Enums.View;

namespace Planet.Controller.Shared.Options
{
    public interface IOptionsController : IInteractableViewController
    {
        event Action<OptionsItemType, bool> Closed;
        event Action ConnectionRequired;
        event Action NicknameClicked;
        event Action<string, string> PasswordChanged;

        void InitializeMultipleInputWindowViewModel();
        void Refresh();
        void ResetMultipleInputWindowViewModel();
        void SetCurrentGameType(GameType? gameType, bool isMapRentable = false);

        void Show(bool inGame);

        /// <summary>
        /// The inGame defaults differ between the Show variants: false here, true in
        /// ShowAndSelectGroup, and required as the first argument in ShowAndOpenClickableItem. So
        /// ShowAndHighlightItem(x) and ShowAndSelectGroup(y) pass different inGame values.
        /// </summary>
        void ShowAndHighlightItem(OptionsItemType itemType, bool inGame = false);

        void ShowAndOpenClickableItem(bool inGame, OptionsItemType option);

        void ShowAndSelectGroup(OptionsGroupType groupType, bool inGame = true);
        void ShowUserAuthPasswordInputWindow();
    }
}
