using System;
using System.Collections.Generic;
using Planet.Enums.View;

namespace Planet.Controller.Shared.Windows.InputWindow
{
    /// <summary>
    /// Single-line text input windows; Closed returns the button and the text.
    /// </summary>
    public interface IInputWindowController : IModalBaseViewController
    {
        event Action<WindowButtonType, string> Closed;

        void ShowAverageFPSIntervalInput();
        void ShowChunkTitleInputDialog(string currentName);
        void ShowDevelopPasswordDialog();
        void ShowInviteFriendInput(string inviterNickname);
        void ShowNewEmailInput();
        /// <summary>
        /// maxChars limits the nickname length; suggestedNicknames may be null.
        /// </summary>
        void ShowNicknameInput(string nickname, int maxChars, List<string> suggestedNicknames = null, bool showMessage = true);
        void ShowParentalPasswordInput();
        /// <summary>
        /// The email is shown in the window.
        /// </summary>
        void ShowSendConfirmationCodeAgain(string parentalControlEmail);
    }
}
