/*
 * Problem-report window with two text fields: the inherited input holds the email and
 * _messageInput holds the message. Enter in the email field moves focus to the message. A newline
 * typed into the message submits it, and submitting strips newlines and drops focus. On close,
 * Closed is raised with the button type, the message and the email.
 */
using Planet.View.UIRootInheritor;
using Planet.Controller;
using Planet.Enums;
using Planet.Enums.View;
using Planet.Service.Localization;
using Planet.View.Shared.Windows.InputWindow;
using System;
using UnityEngine;
using Zenjector.Impl;
using Zenjector.Interface;
using Zenjector.Module;

using Planet.Tools.NGUIExtensions;

namespace Planet.View.Shared.Windows.ReportProblemView
{
    public class ReportProblemView : InputWindowView, IReportProblemView
    {
        [Specify("EmailFeedbackLabel")] private UILabel _emailFeedbackLabel;
        [Specify("MessageInput")] private UIInputAdvanced _messageInput;

        public ReportProblemView(
            [Resource("Prefabs/View/Shared/Windows/ReportProblem", ScenePath = "UIRoot/ModalWindowsPanel")] Zenjector.TestableGameObject obj,
            IDelayedStartLauncher delayedStartLauncher, IUIRootInheritor inheritor,
            [Resource("Fonts/TTF/Arial")] Font unityFont, [Resource("Fonts/MolotFont")] UIFont nguiFont,
            IUnityEventService eventService, ILocalizationService localizationService)
            : base(
                obj, delayedStartLauncher, inheritor, unityFont, nguiFont, eventService, localizationService)
        {
            EventDelegate.Add(Input.onSubmit, OnEmailSubmit);
            EventDelegate.Add(_messageInput.onSubmit, MessageInputOnSubmit);
            EventDelegate.Add(_messageInput.onChange, MessageInputOnChange);
        }

        private void MessageInputOnChange()
        {
            // Typing or pasting a newline does not add a line; it forces a submit, and the submit
            // handler below removes the newline.
            if (_messageInput.value.Contains(System.Environment.NewLine))
            {
                _messageInput.SubmitInput();
            }
        }

        private void MessageInputOnSubmit()
        {
            // With "  fix it" followed by a newline, the value becomes "fix it" and the field
            // loses focus.
            _messageInput.value = _messageInput.value.Trim().Replace(System.Environment.NewLine, string.Empty);
            _messageInput.Select(false);
        }

        private void OnEmailSubmit()
        {
            _messageInput.Select(true);
        }

        public event Action<WindowButtonType, string, string> Closed;

        /// <summary>
        /// Fills only the email label and both inputs and leaves the title and buttons alone. A
        /// null initialEmail becomes empty, while a null initialMessage is stored as is.
        /// </summary>
        public void SetParameters(string emailLabelString, string initialEmail, string initialMessage = null)
        {
            _messageInput.value = initialMessage;
            _emailFeedbackLabel.text = emailLabelString;
            Input.value = initialEmail ?? string.Empty;
        }

        public void SetParameters(string windowName, string message, string emailLabel,
            string initialEmail, string positiveButton, string negativeButton)
        {
            // The message is cleared and the email label set here, because the base call sets only
            // the title, message text, email text and button labels.
            _messageInput.value = null;
            _emailFeedbackLabel.text = emailLabel;
            SetParameters(windowName, message, initialEmail ?? string.Empty, positiveButton, negativeButton, 254, true, false);
        }

        protected override void OnClosed(WindowButtonType result)
        {
            // The email is read through InputText, the text of the inherited input.
            OnClosed(result, _messageInput.value, InputText);
        }

        protected override void InputOnReturnKeyPressed()
        {
            // Return is passed on to the base handling only while the message field has focus; in
            // the email field it does nothing here.
            if (_messageInput.isSelected)
            {
                base.InputOnReturnKeyPressed();
            }
        }

        /// <summary>
        /// Empty, so the base submit behaviour does not run for this window.
        /// </summary>
        protected override void OnSubmit()
        {
        }

        private void OnClosed(WindowButtonType buttonType, string message, string email)
        {
            // The handler is copied to a local so that a subscriber removed between the check and
            // the call cannot lead to a null call.
            var handler = Closed;
            if (handler != null)
            {
                handler(buttonType, message, email);
            }
        }
    }
}
