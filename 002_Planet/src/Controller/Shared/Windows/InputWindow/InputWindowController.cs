/*
 * Drives a reusable single-line text input modal. Each Show method sets the shared view's title,
 * message, initial text, buttons, character limit and input mode, then calls ShowView. When the
 * view reports a button press, ViewOnClosed closes the window on the positive button, allows ads
 * again and passes the button and the typed text to the single Closed subscriber. Several dialogs
 * turn ads off through _showAds until that point. Close and Hide undo per-dialog input settings so
 * the next dialog starts from defaults.
 */
using System;
using System.Collections.Generic;
using Planet.Enums;
using Planet.Enums.View;
using Planet.View;
using Planet.View.Shared.Windows.InputWindow;

namespace Planet.Controller.Shared.Windows.InputWindow
{
    public class InputWindowController : ModalViewController, IInputWindowController
    {
        #region IInputWindowController

        /// <summary>
        /// Only one subscriber is kept: adding a handler drops any earlier one, so each caller that
        /// opens a dialog replaces the previous listener.
        /// </summary>
        public event Action<WindowButtonType, string> Closed
        {
            add
            {
                _closed = null;
                _closed += value;
            }
            remove
            {
                _closed -= value;
            }
        }
        
        #endregion

        /// <summary>
        /// Ads appear only when the base allows them and no dialog in this class has turned
        /// _showAds off.
        /// </summary>
        protected override bool ShowAds => base.ShowAds && _showAds;
        
        private readonly IInputWindowView _view;
        private bool _showAds = true;
        private Action<WindowButtonType, string> _closed;

        public InputWindowController(IViewStack viewStack, IInputWindowView view, IModalViewStack modalViewStack, AdsTools.IAdsToolsController adsToolsController) : base(viewStack, modalViewStack, adsToolsController, view)
        {
            _view = view;
            // Subscribed once for the controller's lifetime, so every button press in the view
            // goes through ViewOnClosed.
            view.Closed += ViewOnClosed;
        }

        public void ShowAverageFPSIntervalInput()
        {
            _view.SetParameters(LangResources.Messages.EnterAverageFPSInterval, null, null, null,
                null, 0, true, false);
            _view.Input.inputType = UIInput.InputType.Standard;
            // Integer validation stays on the shared input until Close sets it back to None.
            _view.Input.validation = UIInput.Validation.Integer;
            ShowView();
        }

        public void ShowChunkTitleInputDialog(string currentName)
        {
            _view.SetParameters(LangResources.Messages.EnterChunkTitle, null, currentName,
                LangResources.Windows.Ok, LangResources.Windows.Cancel, 0, true, true);
            ShowView();
        }

        public void ShowDevelopPasswordDialog()
        {
            _showAds = false;
            _view.SetParameters("Password", LangResources.ParentalControl.EnterYourPassword, null, null,
                null, 0, true, false);
            ShowView();
            _view.CloseByOutsideClick = false;
        }

        public void ShowInviteFriendInput(string inviterNickname)
        {
            string defaultText = string.Format(LangResources.Friendship.DefaultInviteToPlay, inviterNickname);
            _view.SetParameters(LangResources.Friendship.InviteToPlay, LangResources.Friendship.EnterInvitationText,
                defaultText, null, null, 0, true, false);
            ShowView();
        }

        public void ShowNewEmailInput()
        {
            _showAds = false;
            _view.SetParameters(LangResources.ParentalControl.Name,
                LangResources.ParentalControl.EnterNewEmail, null, null,
                null, 0, true, false);
            ShowView();
        }

        /// <summary>
        /// Falls back to the first suggestion only when the given nickname is null or empty. With
        /// nickname "" and suggestions ["a", "b"] the field starts as "a"; with nickname "c" the
        /// suggestions are ignored. The sixth argument carries maxChars, where the other dialogs
        /// pass 0.
        /// </summary>
        public void ShowNicknameInput(string nickname, int maxChars, List<string> suggestedNicknames = null, bool showMessage = true)
        {
            if (string.IsNullOrEmpty(nickname) && suggestedNicknames != null && suggestedNicknames.Count > 0)
            {
                nickname = suggestedNicknames[0];
            }

            _showAds = false;
            _view.SetParameters(LangResources.Messages.EnterNameLabel,
                showMessage ? LangResources.Messages.EnterNameMessage : null,
                nickname, null, null, maxChars, true, true);
            // Cleared again in Hide, so this placeholder does not carry over into dialogs opened
            // later.
            _view.Input.defaultText = LangResources.Messages.EnterNameLabel;
            ShowView();
        }

        public void ShowParentalPasswordInput()
        {
            _showAds = false;
            _view.SetParameters(LangResources.ParentalControl.Name, LangResources.ParentalControl.EnterYourPassword,
                null, null, null, 0, true, false);
            // Masks the typed characters. Close resets this so later dialogs do not inherit it.
            _view.Input.inputType = UIInput.InputType.Password;
            ShowView();
        }

        public void ShowSendConfirmationCodeAgain(string parentalControlEmail)
        {
            _showAds = false;
            _view.SetParameters(LangResources.ParentalControl.Name,
                LangResources.ParentalControl.ResendConfirmationCode, parentalControlEmail,
                null, null, 0, true, false);
            ShowView();
        }

        public override void Hide()
        {
            _view.Input.defaultText = null;
            base.Hide();
        }

        public override void Close(bool forcibly = false)
        {
            // Resets both input settings that the FPS and parental password dialogs change, before
            // the base close runs.
            _view.Input.inputType = UIInput.InputType.Standard;
            _view.Input.validation = UIInput.Validation.None;
            base.Close(forcibly);
        }

        protected virtual void ViewOnClosed(WindowButtonType windowButtonType)
        {
            // Only the positive button triggers Close here; for other buttons the subscriber is
            // still notified with the current text, but this method does not close the window.
            if (windowButtonType == WindowButtonType.Positive)
            {
                Close();
            }

            // Ads are allowed again before the subscriber runs, so a subscriber that opens another
            // ad-free dialog leaves ads off.
            _showAds = true;
            OnClosed(windowButtonType, _view.InputText);
        }

        protected override void OnForciblyClosed()
        {
            base.OnForciblyClosed();

            // Clears the subscriber after the base handling, so later button presses are not
            // delivered to it.
            _closed = null;
        }

        private void OnClosed(WindowButtonType button, string text)
        {
            _closed?.Invoke(button, text);
        }
    }
}
