/*
 * Dialog with positive and negative buttons and an optional neutral button, laid out from a
 * Configuration flag set. The constructor records the starting anchors of the positive and
 * negative buttons. SetConfiguration then restores them, pulls them inward to make room for the
 * neutral button, or leaves only a centred negative button. SetParameters fills the texts and
 * collapses the message area when the message is empty, and a neutral click closes with the
 * Neutral result.
 */
using System;
using Planet.View.UIRootInheritor;
using UnityEngine;
using Planet.Enums;
using Planet.Enums.View;
using Planet.Service.Localization;
using Planet.Tools.Extensions;
using Planet.View.Shared.Windows.DialogWindow;
using Zenjector.Impl;
using Zenjector.Module;

using Planet.Tools.NGUIExtensions;

namespace Planet.View.Shared.Windows.ThreeButtonDialogWindow
{
    public class ThreeButtonsDialogWindowView : DialogWindowView, IThreeButtonsDialogWindowView
    {
        [Specify("NeutralButton")] private UIButtonAdv _neutralButton;

        public ThreeButtonsDialogWindowView([Resource("Prefabs/View/Shared/Windows/ThreeButtonsDialogWindow", ScenePath = "UIRoot/ModalWindowsPanel")] Zenjector.TestableGameObject obj, IUIRootInheritor inheritor, ILocalizationService localizationService)
            : base(obj, inheritor, localizationService)
        {
            _neutralButton.Clicked += NeutralButtonOnClick;

            // Captured once, before any SetConfiguration call moves the buttons, so each later
            // call can start again from the prefab layout.
            PositiveButtonOriginalAnchor = PositiveButton.Background.GetAnchorsAdvanced();
            NegativeButtonOriginalAnchor = NegativeButton.Background.GetAnchorsAdvanced();
        }

        protected virtual AnchorAdvanced NegativeAnchor
        {
            // Returns a fresh copy on each read that differs from the original only in its left
            // absolute offset of 115; PositiveAnchor does the same with a right offset of -115.
            // Subclasses can override both.
            get { return new AnchorAdvanced(NegativeButtonOriginalAnchor) {LeftAbsolute = 115}; }
        }

        protected AnchorAdvanced NegativeButtonOriginalAnchor { get; private set; }

        protected virtual AnchorAdvanced PositiveAnchor
        {
            get { return new AnchorAdvanced(PositiveButtonOriginalAnchor) {RightAbsolute = -115}; }
        }

        protected AnchorAdvanced PositiveButtonOriginalAnchor { get; private set; }


        public virtual void SetConfiguration(Configuration configuration)
        {
            // Default | NeutralButton (5) turns the neutral button on and picks the inward
            // anchors, while Default (1) alone keeps the original anchors.
            var isNeutralEnabled = (configuration & Configuration.NeutralButton) != 0;
            _neutralButton.Enabled = isNeutralEnabled;
            PositiveButton.Enabled = true;

            AnchorAdvanced positiveAnchor = PositiveButtonOriginalAnchor;
            AnchorAdvanced negativeAnchor = NegativeButtonOriginalAnchor;

            if (isNeutralEnabled)
            {
                positiveAnchor = PositiveAnchor;
                negativeAnchor = NegativeAnchor;
            }

            // Only the value 0 counts as one button: the neutral button is already off, the
            // positive one is hidden, and the negative one is unanchored and placed at x 0. Any
            // other value, even Checkbox alone, keeps the positive button enabled.
            if (configuration == Configuration.OneButton)
            {
                PositiveButton.Enabled = false;
                NegativeButton.Background.SetAnchor((Transform) null);
                NegativeButton.Background.SetLocalPositionX(0);
            }
            else
            {
                PositiveButton.Background.SetAnchorAdvanced(positiveAnchor);
                NegativeButton.Background.SetAnchorAdvanced(negativeAnchor);
            }
        }

        public void SetParameters(string windowName,
            string messageText,
            string positiveButton = null,
            string negativeButton = null,
            string neutralButton = null)
        {
            base.SetParameters(
                windowName,
                messageText,
                positiveButton,
                negativeButton ?? LangResources.Windows.Cancel);

            _neutralButton.Text = neutralButton;

            // The delimiter sprite is optional, so when no child of that name exists only the font
            // size changes.
            var delimiter = Obj.Transform.Transform.Find("DelimiterSprite");
            UISprite delimiterSprite = null;
            if (delimiter != null)
            {
                delimiterSprite = delimiter.GetComponent<UISprite>();
            }

            // Only an empty string collapses the message to font size 0 and hides the delimiter; a
            // null message takes the else branch and gets the default size.
            if (messageText == string.Empty)
            {
                MessageLabel.fontSize = 0;

                if (delimiterSprite != null)
                {
                    delimiterSprite.enabled = false;
                }
            }
            else
            {
                MessageLabel.fontSize = DefaultMessageFontSize;

                if (delimiterSprite != null)
                {
                    delimiterSprite.enabled = true;
                }
            }
        }

        private void NeutralButtonOnClick()
        {
            OnClosed(WindowButtonType.Neutral);
        }

        [Flags]
        public enum Configuration
        {
            OneButton = 0,
            Default = 1,
            Checkbox = 2,
            NeutralButton = 4,
            All = Default | NeutralButton | Checkbox
        }
    }
}
