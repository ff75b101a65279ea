/*
 * Extends the input window with up to two more inputs and an optional neutral button, chosen by a
 * flags configuration. Button anchors are read from the prefab in the constructor.
 * SetConfiguration rebuilds them from those stored values on each call, so it can switch between
 * layouts with and without the neutral button. SetModel fills the three inputs and marks the ones
 * the controller reported as wrong. A submit first moves the caret to the next empty input that is
 * enabled.
 */
using System;
using Planet.Controller.MultipleInputWindow;
using Planet.Controller;
using Planet.Enums.View;
using Planet.Model.View.Windows;
using Planet.Service.Localization;
using Planet.Tools;
using Planet.Tools.NGUIExtensions;
using Planet.View.Shared.Windows.InputWindow;
using Planet.View.UIRootInheritor;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;
using Zenjector.Module;

namespace Planet.View.Shared.Windows.MultipleInputWindow
{
    public class MultipleInputWindowView : InputWindowView, IMultipleInputWindowView
    {
        /// <summary>
        /// FirstInput is 0 and so adds no bit; the first input is never switched off by
        /// SetConfiguration. Default (3) enables the second and third inputs, and All (7) also adds
        /// the neutral button.
        /// </summary>
        [Flags]
        public enum Configuration
        {
            FirstInput = 0,
            SecondInput = 1,
            ThirdInput = 2,
            NeutralButton = 4,
            Default = 3,
            All = 7,
        }

        public MultipleInputWindowView(
            [Resource("Prefabs/View/Shared/Windows/MultipleInputWindow", ScenePath = "UIRoot/ModalWindowsPanel"
            )] TestableGameObject obj,
            IDelayedStartLauncher delayedStartLauncher,
            IUIRootInheritor inheritor,
            [Resource("Fonts/TTF/Arial")] Font unityFont,
            [Resource("Fonts/MolotFont")] UIFont nguiFont,
            IUnityEventService eventService,
            ILocalizationService localizationService
        )
            : base(
                obj,
                delayedStartLauncher,
                inheritor,
                unityFont,
                nguiFont,
                eventService,
                localizationService
            )
            
        {
            // The original anchors are stored once so that SetConfiguration can start from them
            // every time.
            _neutralButton.Clicked += NeutralButtonOnClicked;
            
            _positiveButtonOriginalAnchor = PositiveButton.Background.GetAnchorsAbsolute();
            _negativeButtonOriginalAnchor = NegativeButton.Background.GetAnchorsAbsolute();
            _neutralButtonOriginalAnchor = NeutralButton.Background.GetAnchorsAdvanced();
        }

        public UIInputAdvanced FirstInput { get { return Input; } }

        public UIButtonAdv NeutralButton { get { return _neutralButton; } }

        public UIInputAdvanced SecondInput { get { return _secondInput; } }

        public UIInputAdvanced ThirdInput { get { return _thirdInput; } }

        public override void ResetButtonsState()
        {
            base.ResetButtonsState();

            _neutralButton.SetState(UIButtonColor.State.Normal, false);
        }

        /// <summary>
        /// Resets every input to its plain state and returns to the Default layout. The first
        /// input's text is left to InputWindowView.SetParameters.
        /// </summary>
        public void Clear()
        {
            SecondInput.value = ThirdInput.value = null;
            FirstInput.characterLimit = SecondInput.characterLimit = ThirdInput.characterLimit = 0;
            FirstInput.ValidationFrameSprite.enabled =
                SecondInput.ValidationFrameSprite.enabled =
                    ThirdInput.ValidationFrameSprite.enabled = false;
            FirstInput.inputType = SecondInput.inputType = ThirdInput.inputType = UIInput.InputType.Standard;
            FirstInput.defaultText = SecondInput.defaultText = ThirdInput.defaultText = null;
            FirstInput.keyboardType = SecondInput.keyboardType = ThirdInput.keyboardType = UIInput.KeyboardType.Default;
            SetConfiguration(Configuration.Default);
        }

        /// <summary>
        /// The buttons anchor to the third input when it is enabled, else to the second; when the
        /// second is disabled they anchor to the first, whatever the third input's state. For
        /// example, SecondInput (1) anchors them to the second input.
        /// </summary>
        public virtual void SetConfiguration(Configuration configuration)
        {
            _secondInput.Enabled = (configuration & Configuration.SecondInput) != 0;
            _thirdInput.Enabled = (configuration & Configuration.ThirdInput) != 0;
            var neutralButtonExists = (configuration & Configuration.NeutralButton) != 0;
            _neutralButton.Enabled = neutralButtonExists;
            
            var base_inpuput = ThirdInput.transform;
            if (!_thirdInput.Enabled)
                base_inpuput = SecondInput.transform;
            if (!_secondInput.Enabled)
                base_inpuput = FirstInput.transform;
            
            var positiveButtonAnchor = new AnchorAbsolute(_positiveButtonOriginalAnchor) { Target = base_inpuput};
            var negativeButtonAnchor = new AnchorAbsolute(_negativeButtonOriginalAnchor) { Target = base_inpuput};

            // With a neutral button, the positive and negative buttons move 115 apart to make room
            // for it; without one they keep the stored anchors.
            if (neutralButtonExists)
            {
                var anchor = new AnchorAdvanced(_neutralButtonOriginalAnchor){Bottom = base_inpuput, Top = base_inpuput};
                positiveButtonAnchor.RightAbsolute = -115;
                negativeButtonAnchor.LeftAbsolute = 115;
                NeutralButton.Background.SetAnchorAdvanced(anchor);
            }
            
            PositiveButton.Background.SetUnifiedAnchor(positiveButtonAnchor);
            NegativeButton.Background.SetUnifiedAnchor(negativeButtonAnchor);
        }

#region Implementation of IMultipleInputWindowView

        /// <summary>
        /// A null model changes nothing. The third input is marked only when it is active.
        /// </summary>
        public void SetModel(IMultipleInputWindowViewModel model)
        {
            if (model == null)
                return;

            FirstInput.value = model.FirstInputText;
            SecondInput.value = model.SecondInputText;
            ThirdInput.value = model.ThirdInputText;

            if ((model.Errors & MultipleInputWindowController.Errors.Third) != 0 && ThirdInput.gameObject.activeSelf)
            {
                ThirdInput.ValidationFrameSprite.enabled = true;

                DelayedStartLauncher.PerformAction(() => { ThirdInput.isSelected = true; }, 90, true);
            }

            if ((model.Errors & MultipleInputWindowController.Errors.Second) != 0)
            {
                SecondInput.ValidationFrameSprite.enabled = true;

                DelayedStartLauncher.PerformAction(() => { SecondInput.isSelected = true; }, 95, true);
            }

            if ((model.Errors & MultipleInputWindowController.Errors.First) != 0)
            {
                FirstInput.ValidationFrameSprite.enabled = true;
                // For the first input, Focus is set instead of scheduling a selection;
                // InputWindowView.Show applies it through Input.Select.
                Focus = true;
            }
        }

#endregion

        public override void Show()
        {
            base.Show();
        }

        private void NeutralButtonOnClicked()
        {
            OnClosed(WindowButtonType.Neutral);
        }

        /// <summary>
        /// Left empty, so key presses here skip both DialogWindowView's Return handling and the
        /// base handler.
        /// </summary>
        protected override void OnKeyPressed(KeyCode keyCode)
        {
        }

        /// <summary>
        /// For example, Enter in the first input while the enabled second input is empty selects
        /// the second input. The window is submitted only when there is no empty enabled input
        /// after the current one.
        /// </summary>
        protected override void OnSubmit()
        {
            if (FirstInput.isSelected && string.IsNullOrEmpty(_secondInput.value) && _secondInput.Enabled)
            {
                SecondInput.isSelected = true;
                return;
            }
            if (_secondInput.isSelected && string.IsNullOrEmpty(_thirdInput.value) && _thirdInput.Enabled)
            {
                _thirdInput.isSelected = true;
                return;
            }

            base.OnSubmit();
        }

        [Specify("NeutralButton")]
        private UIButtonAdv _neutralButton;

        [Specify("SecondTextInput")]
        private UIInputAdvanced _secondInput;

        [Specify("Background")]
        private TweenPosition _shakeTween;

        [Specify("ThirdTextInput")]
        private UIInputAdvanced _thirdInput;

        
        private readonly AnchorAbsolute _negativeButtonOriginalAnchor;
        private readonly AnchorAdvanced _neutralButtonOriginalAnchor;
        private readonly AnchorAbsolute _positiveButtonOriginalAnchor;

    }
}
