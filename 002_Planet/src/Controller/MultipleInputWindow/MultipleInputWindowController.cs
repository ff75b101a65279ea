/*
 * Sets up one shared multi-input modal view for several forms: email login, email registration,
 * parental-control passwords, confirmation codes and the auth-password change. Each Show method
 * turns ads off, fills in labels and input settings, optionally binds a model, and shows the view.
 * When the view closes, ViewOnClosed copies the three input values into the injected view model
 * (on a positive press only), resets the per-form state, and then raises Closed with the button
 * and that model. Adding a Closed handler replaces any earlier one, so only the latest subscriber
 * hears the result.
 */
using System;
using Planet.Controller.Shared.AdsTools;
using Planet.Enums;
using Planet.Enums.View;
using Planet.Model.View.Windows;
using Planet.Service.Tools;
using Planet.Tools;
using Planet.Tools.NGUIExtensions;
using Planet.View;
using Planet.View.Shared.Windows.MultipleInputWindow;
using UnityEngine;

namespace Planet.Controller.MultipleInputWindow
{
    public class MultipleInputWindowController : ModalViewController, IMultipleInputWindowController
    {
        /// <summary>
        /// Bit flags, so several failed inputs can be reported at once, e.g. First | Third = 5; Ok
        /// (0) means no flag is set.
        /// </summary>
        [Flags]
        public enum Errors
        {
            Ok = 0,
            First = 1,
            Second = 2,
            Third = 4
        }

        /// <summary>
        /// Uses the non-short-circuit &amp; with _showAds, so ads show only when the base allows
        /// them and no form is open. Every Show method clears _showAds, and ViewOnClosed sets it
        /// again.
        /// </summary>
        protected override bool ShowAds
        {
            get { return base.ShowAds & _showAds; }
        }

        private bool _showAds = true;
        private readonly IMultipleInputWindowViewModel _multipleInputWindowViewModel;
        private readonly IMultipleInputWindowView _view;
        private readonly IToolsService _toolsService;
        /// <summary>
        /// Backing delegate for Closed. The add accessor keeps it to at most one handler.
        /// </summary>
        private Action<WindowButtonType, IMultipleInputWindowViewModel> _closed;

        public MultipleInputWindowController(IMultipleInputWindowView view, IViewStack viewStack, IModalViewStack modalViewStack, IAdsToolsController adsToolsController,
            IMultipleInputWindowViewModel multipleInputWindowViewModel, IToolsService toolsService) : base(viewStack, modalViewStack, adsToolsController, view)
        {
            _view = view;
            _multipleInputWindowViewModel = multipleInputWindowViewModel;
            _toolsService = toolsService;
            // Subscribed once for the controller's lifetime, so every close of the shared view,
            // whichever form was shown, is routed through ViewOnClosed.
            _view.Closed += ViewOnClosed;
        }

        public event Action<WindowButtonType, IMultipleInputWindowViewModel> Closed
        {
            add
            {
                // Clearing before adding makes a new subscription silently replace the previous
                // one instead of adding to it.
                _closed = null;
                _closed += value;
            }
            remove { _closed -= value; }
        }

        public void ShowEmailConfirmationInput()
        {
            _showAds = false;
            _view.SetParameters(LangResources.ParentalControl.Name, LangResources.ParentalControl.EnterConfirmationCode, null, null, null, 4, true);
            _view.FirstInput.keyboardType = UIInput.KeyboardType.NumberPad;
            _view.NeutralButton.Text = LangResources.Windows.SendAgain;
            // With the neutral button shown, pressing it closes the window in ViewOnClosed and
            // reports Neutral, so the subscriber decides what happens next.
            _view.SetConfiguration(MultipleInputWindowView.Configuration.NeutralButton);
            ShowView();
        }
        
        public void ShowEmailLogin(IMultipleInputWindowViewModel model = null, string email = null)
        {
            _showAds = false;
            _view.SetParameters(LangResources.Messages.Login, LangResources.MainMenu.EnterEmailLabel, null, null, null, 0, true);
            // Configuration values combine as flags; this shows the second input and the neutral
            // button together.
            _view.SetConfiguration(MultipleInputWindowView.Configuration.SecondInput | MultipleInputWindowView.Configuration.NeutralButton);
            _view.NeutralButton.Text = LangResources.MainMenu.RegistrationButton;
            _view.FirstInput.value = email;
            _view.FirstInput.defaultText = LangResources.MainMenu.EnterEmailMessage;
            _view.FirstInput.inputType = UIInput.InputType.Standard;
            _view.FirstInput.validation = UIInput.Validation.None;
            _view.SecondInput.MessageLabel.text = LangResources.MainMenu.EnterPasswordLabel;
            _view.SecondInput.defaultText = LangResources.MainMenu.EnterPasswordMessage;
            _view.SecondInput.inputType = UIInput.InputType.Password;
            _view.SetModel(model);
            ShowView();
        }

        public void ShowEmailRegistration(IMultipleInputWindowViewModel model = null, string email = null)
        {
            _showAds = false;
            _view.SetParameters(LangResources.MainMenu.EmailRegistration, LangResources.MainMenu.EnterEmailLabel, null, null, null, 0, true);
            _view.SetConfiguration(MultipleInputWindowView.Configuration.SecondInput);
            // A fresh list makes the nickname handler below the only onChange listener.
            // ViewOnClosed nulls the list so the handler does not carry over to other forms that
            // share the view.
            _view.FirstInput.onChange = new System.Collections.Generic.List<EventDelegate>();
            EventDelegate.Add(_view.FirstInput.onChange, () =>
            {
                // Only edits made while the email field is selected update the nickname.
                if (_view.FirstInput.isSelected)
                {
                    _view.SecondInput.Value = _view.FirstInput.Value.Substring(0, Mathf.Max(0, _view.FirstInput.Value.IndexOf('@')));
                }
            });
            _view.FirstInput.value = email;
            _view.FirstInput.defaultText = LangResources.MainMenu.EnterEmailMessage;
            _view.FirstInput.keyboardType = UIInput.KeyboardType.EmailAddress;
            _view.FirstInput.validation = UIInput.Validation.None;
            _view.SecondInput.MessageLabel.text = LangResources.MainMenu.EnterNicknameLabel;
            _view.SecondInput.defaultText = LangResources.MainMenu.EnterNicknameMessage;
            // The nickname length limit comes from the server-provided protocol settings rather
            // than a constant.
            _view.SecondInput.characterLimit = _toolsService.SetupProtocolSettings.MaxNicknameLength;
            _view.SecondInput.validation = UIInput.Validation.Username;
            // The chained assignment sets both fields to Standard input.
            _view.SecondInput.inputType = _view.FirstInput.inputType = UIInput.InputType.Standard;
            _view.SetModel(model);
            ShowView();
        }

        public void ShowNewParentalControlPasswordInput(IMultipleInputWindowViewModel model = null)
        {
            _showAds = false;
            _view.SetParameters(LangResources.ParentalControl.Name, LangResources.ParentalControl.EnterNewPassword, null, null, null, 10, true);
            _view.FirstInput.defaultText = LangResources.ParentalControl.EnterPasswordMessage;
            _view.SecondInput.MessageLabel.text = LangResources.ParentalControl.ConfirmPasswordLabel;
            _view.SecondInput.defaultText = LangResources.ParentalControl.ConfirmPasswordMessage;
            _view.SecondInput.characterLimit = 10;
            _view.SetConfiguration(MultipleInputWindowView.Configuration.SecondInput);
            _view.SecondInput.inputType = _view.Input.inputType = UIInput.InputType.Password;
            _view.SetModel(model);
            ShowView();
        }
        
        public void ShowParentalControlRegistration(IMultipleInputWindowViewModel model = null)
        {
            _showAds = false;
            // The last argument is true only when no model is passed, whereas the other forms pass
            // true. Reshowing this form with a model therefore sends false.
            _view.SetParameters(LangResources.ParentalControl.Name, LangResources.ParentalControl.EnterPasswordLabel, null, null, null, 10, model == null);
            _view.SetConfiguration(MultipleInputWindowView.Configuration.SecondInput);
            _view.FirstInput.defaultText = LangResources.ParentalControl.EnterPasswordMessage;
            _view.SecondInput.MessageLabel.text = LangResources.ParentalControl.ConfirmPasswordLabel;
            _view.SecondInput.defaultText = LangResources.ParentalControl.ConfirmPasswordMessage;
            _view.SecondInput.characterLimit = 10;
            _view.ThirdInput.MessageLabel.text = LangResources.ParentalControl.EnterEmailLabel;
            _view.ThirdInput.defaultText = LangResources.ParentalControl.EnterEmailMessage;
            _view.ThirdInput.characterLimit = 254;
            _view.SecondInput.inputType = _view.Input.inputType = UIInput.InputType.Password;
            _view.SetModel(model);
            ShowView();
        }

        public void ShowSendConfirmationCodeAgain()
        {
            _showAds = false;
            _view.SetParameters(LangResources.ParentalControl.Name, LangResources.ParentalControl.ResendConfirmationCode, null, null, null, 0, true);
            _view.SetConfiguration(MultipleInputWindowView.Configuration.FirstInput);
            ShowView();
        }

        public void ShowUserAuthPasswordInput(IMultipleInputWindowViewModel model = null)
        {
            _showAds = false;
            _view.SetParameters(LangResources.Options.ChangeAuthPassword, LangResources.Options.CurrentPasswordLabel, null, null, null, 0, true);
            _view.SetConfiguration(MultipleInputWindowView.Configuration.SecondInput);
            _view.FirstInput.defaultText = LangResources.Options.CurrentPasswordMessage;
            _view.SecondInput.MessageLabel.text = LangResources.Options.NewPasswordLabel;
            _view.SecondInput.defaultText = LangResources.Options.NewPasswordMessage;
            _view.SecondInput.characterLimit = 10;
            _view.SecondInput.inputType = _view.Input.inputType = UIInput.InputType.Password;
            _view.SetModel(model);
            ShowView();
            // Uses exact equality, so a combined value such as First | Second (3) does not move
            // focus to the second input; only a lone Second error does.
            if (model != null && model.Errors == Errors.Second)
            {
                _view.SecondInput.Select(true);
            }
        }

        /// <summary>
        /// Positive stores the inputs and closes, and Neutral only closes. Other buttons reach the
        /// cleanup and notification without a Close call here.
        /// </summary>
        private void ViewOnClosed(WindowButtonType windowButtonType)
        {
            if (windowButtonType == WindowButtonType.Positive)
            {
                // The injected model is the same object passed to every Closed call. It is
                // refreshed only on Positive, so other buttons report whatever it held before.
                _multipleInputWindowViewModel.Initialize(_view.FirstInput.value, _view.SecondInput.value, _view.ThirdInput.value, Errors.Ok);
                Close();
            }
            else if (windowButtonType == WindowButtonType.Neutral)
            {
                // Negative closes through the escape path; the neutral button has no other close.
                Close();
            }
            // The cleanup runs before OnClosed. A handler that reopens a form at once, e.g.
            // reshowing login with errors, therefore starts from a cleared view, and its own
            // _showAds = false is not overwritten afterwards.
            _view.FirstInput.onChange = null;
            _showAds = true;
            _view.Clear();
            OnClosed(windowButtonType, _multipleInputWindowViewModel);
        }

        private void OnClosed(WindowButtonType button, IMultipleInputWindowViewModel model)
        {
            _closed?.Invoke(button, model);
        }
    }
}
