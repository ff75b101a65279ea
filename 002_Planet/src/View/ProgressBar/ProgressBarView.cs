using System;
using Planet.Service.Localization;
using Planet.View.UIRootInheritor;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Module;

namespace Planet.View.ProgressBar
{
    /// <summary>
    /// Loading screen: the tips slider with a bar that fills with the progress in percent, the
    /// name of the game mode being loaded and a back button that cancels the loading.
    /// </summary>
    internal class ProgressBarView : SliderView, IProgressBarView
    {
        [Specify("Background/GameModeLabel")]
        private UILabel _gameModeLabel;

        [Specify("Background/ProgressBar")]
        private UISlider _progressBar;

        [Specify("Background/ProgressBar/Label")]
        private UILabel _progressLabel;

        public ProgressBarView([Resource("Prefabs/View/ProgressBar", ScenePath = "UIRoot/Shared")] TestableGameObject obj,
            IUIRootInheritor uiRootInheritor, ILocalizationService localizationService)
            : base(obj, uiRootInheritor, localizationService)
        {
        }

        public event Action CancelButtonClicked;

        public UILabel GameModeLabel => _gameModeLabel;

        public void EnableBackButton(bool value)
        {
            BackButton.Enabled = value;
        }

        /// <summary>
        /// Takes the progress in percent; values outside 0 to 100 fill the bar to its ends.
        /// </summary>
        public void SetProgress(int value)
        {
            var percent = Mathf.Clamp(value, 0, 100);
            _progressBar.value = percent / 100f;
            _progressLabel.text = percent + "%";
        }

        /// <summary>
        /// Going back from the loading screen cancels the loading.
        /// </summary>
        protected override void BackButtonOnClicked()
        {
            CancelButtonClicked?.Invoke();
        }
    }
}
