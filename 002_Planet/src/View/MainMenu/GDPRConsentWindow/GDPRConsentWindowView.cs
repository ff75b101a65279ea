/*
 * A two-step consent dialog. It first shows the consent text with the application name filled in.
 * A positive click closes at once with a Positive result. A negative click or Escape records
 * refusal and switches to a second step. That step replaces the message, hides the no button and
 * both side labels, and rewires the yes button so its next click closes with the recorded choice.
 */
using System;
using Planet.Enums.View;
using Planet.Service.Localization;
using Planet.Tools.NGUIExtensions;
using Planet.View.Factory;
using Planet.View.Shared.Windows.DialogWindow;
using Planet.View.UIRootInheritor;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;
using Zenjector.Module;

namespace Planet.View.MainMenu.GDPRConsentWindow
{
    using LangResources = Planet.Enums.LangResources;
    using TestableGameObject = Zenjector.TestableGameObject;

    public class GDPRConsentWindowView : DialogWindowView, IGDPRConsentWindowView
    {
        private const string ScenePath = "UIRoot/ModalWindowsPanel";

        /// <summary>
        /// The "{$GameName}" placeholder is replaced in SetParameters; the label stays empty until
        /// that is called.
        /// </summary>
        private const string MainText =
            "{$GameName} personalizes your advertising experience using Appodeal. Appodeal and its partners may collect and process personal data such as device identifiers, location data, and demographic and interest data to provide other advertising experience tailored to you. By consenting to this improved ad experience, you'll see ads that Appodeal and its partners believe are more relevant to you.";

        
        private const string MainText1 = "Great. We hope you enjoy your personalized ad experience.";

        private const string MainText2 = "Appodeal won't collect your data through this app for personalized advertising. If you consent to Appodeal personalizing your advertising experience in a different app, we will still collect your data through that app.";

        private const string YesButtonText = "YES, I AGREE";
        /// <summary>
        /// Holds the latest choice; OkButtonOnClicked reads it to pick the result. Refusal sets it
        /// false, so after the second step the dialog closes as Negative.
        /// </summary>
        private bool _consentRecieved;


        [Specify("MessageLabel")]
        private UILabel _messageLabel;

        [Specify("NegativeButton")]
        private UIButtonAdv _noButton;

        [Specify("NoButtonLabel")]
        private UILabel _noLabel;

        [Specify("PositiveButton")]
        private UIButtonAdv _yesButton;


        [Specify("PositiveButton/Label")]
        private UILabel _yesButtonLabel;

        [Specify("YesButtonLabel")]
        private UILabel _yesLabel;

        public GDPRConsentWindowView([Resource("Prefabs/View/MainMenu/GDPRConsentWindow", ScenePath = ScenePath)] TestableGameObject obj, IUIRootInheritor inheritor, ILocalizationService localizationService)
            : base(obj, inheritor, localizationService)
        {
            _yesButtonLabel.text = YesButtonText;
            // The dialog can only be dismissed through its buttons or Escape, not by clicking
            // outside it.
            CloseByOutsideClick = false;
        }

        public void SetParameters(string applicationName)
        {
            // For example, SetParameters("Planet") gives "Planet personalizes your advertising
            // experience using Appodeal...".
            _messageLabel.text = MainText.Replace("{$GameName}", applicationName);
        }

        public override System.Collections.Generic.IList<IReleasable> Release()
        {
            // Drops the handler added in ShowSecondStepText; removing a delegate that was never
            // added is a no-op in C#.
            _yesButton.Clicked -= OkButtonOnClicked;
            return base.Release();
        }

        private void OkButtonOnClicked()
        {
            OnClosed(_consentRecieved ? WindowButtonType.Positive : WindowButtonType.Negative);
        }

        protected override void PositiveButtonOnClick()
        {
            _consentRecieved = true;
            OkButtonOnClicked();
        }

        protected override void NegativeButtonOnClicked()
        {
            _consentRecieved = false;
            ShowSecondStepText(MainText2);
        }

        protected override void OnEscapePressed()
        {
            // Escape counts as a refusal and leads to the second step, not an immediate close.
            NegativeButtonOnClicked();
        }

        private void ShowSecondStepText(string text)
        {
            // Removing OkButtonOnClicked before adding it keeps a single subscription, even when
            // the second step is shown twice, for example by Escape after a negative click.
            _yesButton.Clicked -= PositiveButtonOnClick;
            _yesButton.Clicked -= OkButtonOnClicked;
            _yesButton.Clicked += OkButtonOnClicked;
            _noButton.gameObject.SetActive(false);
            _yesLabel.gameObject.SetActive(false);
            _noLabel.gameObject.SetActive(false);
            _messageLabel.text = text;
            // The yes button now reads as a plain OK, since it only closes the dialog.
            _yesButtonLabel.text = LangResources.Windows.Ok;
        }
    }
}
