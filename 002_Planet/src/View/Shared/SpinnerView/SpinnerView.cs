/*
 * A loading spinner in the shared UI with a label and a cancel button revealed after a delay.
 * SetParameters sets the text, hides the button's game object, starts the spinner and schedules
 * the button to be enabled through the delayed launcher. Close stops the spinner and the launcher
 * and restores the default cancel text. Cancel clicks and escape presses both go through
 * OnEscapePressed, which ignores them while the button's game object is inactive.
 */
using System.Collections.Generic;
using Planet.Ads;
using Planet.Controller;
using Planet.Enums;
using Planet.Tools.NGUIExtensions;
using Planet.Service.Localization;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Module;

namespace Planet.View.Shared.SpinnerView
{
    public class SpinnerView : InteractableView, ISpinnerView
    {
        [Specify("CancelButton")]
        private UIButtonAdv _cancelButton = null;

        [Specify("Label")]
        private UILabel _label = null;

        [Specify("Loader")]
        private readonly ISpinner _spinner = null;

        private readonly IDelayedStartLauncher _delayedStartLauncher = null;
        public List<OriginalAnchor> OriginalAnchors { get { return null; } }


        /// <summary>
        /// The delay is in milliseconds. The default of 3000 applies until SetParameters overwrites
        /// it.
        /// </summary>
        private long _cancelButtonShowDelay = 3000;

        [field: Specify]
        public UnityEngine.Camera Camera { get; }

        public SpinnerView([Resource("Prefabs/View/Shared/Spinner", ScenePath = "UIRoot/Shared")]TestableGameObject obj,
            IDelayedStartLauncher delayedStartLauncher, ILocalizationService localizationService) : base(obj, localizationService)
        {
            _delayedStartLauncher = delayedStartLauncher;

            _cancelButton.Clicked += OnEscapePressed;

            _label.text = LangResources.Common.Connecting;
            
            // Pushes the spinner 200 units along negative z relative to its parent.
            obj.Transform.LocalPosition = new UnityEngine.Vector3(0, 0, -200);
        }

        public void SetOffset(int offset, OffsetDirection offsetDirection)
        {
            
        }
        
        public void SetParameters(string title, long waitSeconds, string cancelButtonText = null)
        {
            _label.text = title;
            // Converts seconds to milliseconds, so 5 seconds becomes 5000.
            _cancelButtonShowDelay = waitSeconds * 1000;
            // Cancels pending launcher actions, including a reveal scheduled by an earlier call,
            // before scheduling a new one.
            _delayedStartLauncher.StopAll();
            _delayedStartLauncher.PerformAction(() =>
            {
                _cancelButton.Enabled = true;
            }, _cancelButtonShowDelay, true, false);

            _cancelButton.gameObject.SetActive(false);
            _spinner.Start();

            // A null or empty argument falls back to the localized Cancel text.
            _cancelButton.Text = string.IsNullOrEmpty(cancelButtonText) ? LangResources.Windows.Cancel : cancelButtonText;
        }

        public override void Close()
        {
            base.Close();

            _spinner.Stop();

            _delayedStartLauncher.StopAll();
            
            // Resets the button text so that a caller-supplied label does not persist into the
            // next use.
            _cancelButton.Text = LangResources.Windows.Cancel;
        }

        public override void Show()
        {
            base.Show();

            _spinner.Start();
        }

        protected override void OnEscapePressed()
        {
            // While the button's game object is inactive, escape and cancel do nothing, so the
            // user cannot dismiss the spinner early.
            if (!_cancelButton.gameObject.activeSelf)
            {
                return;
            }

            base.OnEscapePressed();
        }

        protected override void UpdateLocalization()
        {
            // Only the cancel text is refreshed. The label keeps whatever title SetParameters last
            // set.
            _cancelButton.Text = LangResources.Windows.Cancel;
        }
    }
}
