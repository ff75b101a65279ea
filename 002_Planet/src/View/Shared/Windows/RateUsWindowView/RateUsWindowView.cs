/*
 * Rate-us dialog with a rating slider split into one position per rating from 0 to 5. The rating
 * is read from the slider value, and the positive button reads Ask me later at 0 and Rate now
 * above it.
 */
using Planet.View.UIRootInheritor;
using Planet.Enums;
using Planet.Service.Localization;
using Planet.View.Shared.Windows.DialogWindow;
using UnityEngine;
using Zenjector.Impl;
using Zenjector.Module;
using Planet.Tools.NGUIExtensions;

namespace Planet.View.Shared.Windows.RateUsWindowView
{
    public class RateUsWindowView : DialogWindowView, IRateUsWindowView
    {
        [Specify("Slider")] private UISlider _slider;

        private const int MaxRating = 5;

        public RateUsWindowView([Resource("Prefabs/View/Shared/Windows/RateUsWindow", ScenePath = "UIRoot/ModalWindowsPanel")] Zenjector.TestableGameObject obj,
            IUIRootInheritor inheritor, ILocalizationService localizationService)
            : base(obj, inheritor, localizationService)
        {
            // Six steps give the positions 0, 0.2 … 1, which Value maps to 0..5: a slider value of
            // 0.6 gives (int)(0.6*5) = 3.
            _slider.numberOfSteps = MaxRating +1;
            ResetSliderValue();
            EventDelegate.Add(_slider.onChange, SliderOnChange);
        }

        public int Value
        {
            get { return (int)(_slider.value*MaxRating); }
        }

        public void ResetSliderValue()
        {
            _slider.value = 0;
        }

        public override void Show()
        {
            CloseByOutsideClick = false;
            // The formatted message goes in the title slot and the message slot is empty. The
            // button starts as Ask me later whatever the slider holds, until the slider next
            // changes.
            SetParameters(string.Format(LangResources.Messages.RateUsMessage, "PlanetCraft"), string.Empty,
                LangResources.Windows.AskMeLater, null);
            base.Show();
        }

        private void SliderOnChange()
        {
            PositiveButton.Text = Value == 0 ? LangResources.Windows.AskMeLater : LangResources.Windows.RateNow;
            PositiveButton.ResetAndUpdateAnchors();
        }
    }
}
