/*
 * Quantity picker in which a slider and a numeric input stay in sync over the whole numbers from
 * minValue to maxValue. Labels show the total price (price times count) and the player's coins.
 * SetParameters must run first, because both change handlers use the range, step value, price and
 * coins it stores. When an alternate positive button text is given, the button switches to it
 * whenever the total exceeds the coins.
 */
using UnityEngine;
using Planet.Controller;
using Planet.Enums;
using Planet.Service.Localization;
using Planet.View.Shared.Windows.InputWindow;
using Planet.Tools.NGUIExtensions;
using Zenjector.Impl;
using Zenjector.Interface;
using Zenjector.Module;

namespace Planet.View.Shared.Windows.SliderWindow
{
    internal class SliderWindowView : InputWindowView, ISliderWindowView
    {
        [Specify("CoinsLabelCenter")] private UILabel _coinsLabelCenter;
        [Specify("CoinsLabelLeft")] private UILabel _coinsLabelLeft;
        [Specify("CoinsLabelRight")] private UILabel _coinsLabelRight;
        [Specify("MessageLabelRight")] private UILabel _messageLabelRight;
        [Specify("PriceLabelCenter")] private UILabel _priceLabelCenter;
        [Specify("PriceLabelLeft")] private UILabel _priceLabelLeft;
        [Specify("PriceLabelRight")] private UILabel _priceLabelRight;
        [Specify("Slider")] private UISlider _slider;
        
        private string _alternatePositiveButtonText;
        private long _coins;
        private int _maxValue;
        private int _minValue;
        private float _oneStepValue;
        private string _originalPositiveButtonText;
        private long _price;

        /// <summary>
        /// Binds the inherited message label to the left-hand label, so the base SetParameters
        /// writes messageLeft there.
        /// </summary>
        [Specify("MessageLabelLeft")]
        protected override UILabel MessageLabel { get; set; }

        public SliderWindowView([Resource("Prefabs/View/Shared/Windows/SliderWindow", ScenePath = "UIRoot/ModalWindowsPanel")] Zenjector.TestableGameObject obj,
            IDelayedStartLauncher delayedStartLauncher,
            Planet.View.UIRootInheritor.IUIRootInheritor inheritor, [Resource("Fonts/TTF/Arial")] Font unityFont,
            [Resource("Fonts/MolotFont")] UIFont nguiFont, IUnityEventService eventService, ILocalizationService localizationService)
            : base(obj,
                delayedStartLauncher,
                inheritor,
                unityFont,
                nguiFont, eventService, localizationService)
        {
            EventDelegate.Add(_slider.onChange, SliderOnChange);
            EventDelegate.Add(Input.onChange, InputOnChange);
        }

        #region ISliderWindowView

        public void SetParameters(string windowName, string messageLeft, string messageRight, int currentValue, long coins,
            string positiveButton, string negativeButton, int minValue, int maxValue, long price, int maxChars = 0,
            bool focus = false, bool multiLine = true, bool trueTypeFont = false,
            string alternatePositiveButton = null)
        {
            _price = price;
            _minValue = minValue;
            _maxValue = maxValue;

            // The base call sets the title, the left message, the input text and the buttons
            // before the lines below adjust the input and the labels.
            SetParameters(windowName, messageLeft, currentValue.ToString(), positiveButton, negativeButton, maxChars, focus, trueTypeFont);
            _originalPositiveButtonText = positiveButton;
            _alternatePositiveButtonText = alternatePositiveButton;

            Input.value = Input.defaultText = currentValue.ToString();

            _messageLabelRight.text = messageRight;

            _priceLabelRight.text = LangResources.Common.Coins;
            _priceLabelLeft.text = LangResources.Common.Price;
            // Price and count are whole numbers here: a price of 5 and a currentValue of 3 show
            // 15.
            var totalPrice = _price*currentValue;
            _priceLabelCenter.text = totalPrice.ToString();

            _coins = coins;
            _coinsLabelCenter.text = coins.ToString();
            _coinsLabelLeft.text =  LangResources.Common.YouHave;
            _coinsLabelRight.text = LangResources.Common.Coins;

            // The slider has one step per whole value; minValue 1 and maxValue 10 give 10 steps
            // and a step of 1/9. Equal min and max gives one step and an infinite step value,
            // so every slider position maps back to minValue.
            var steps = _maxValue - _minValue + 1;
            _slider.numberOfSteps = steps;
            _oneStepValue = 1f/(steps - 1);
            // Any slider change event raised by this assignment reads _oneStepValue, _price and
            // _coins, which are all set above.
            _slider.value = ToSliderValue(currentValue);
            
            UpdatePositiveButtonText(totalPrice);
        }

        #endregion

        private void InputOnChange()
        {
            if (string.IsNullOrEmpty(Input.value))
            {
                return;
            }

            int newCount;
            // Text that does not parse leaves 0, which the clamp raises to minValue. With a min of
            // 1 and a max of 10, "25" becomes 10, which sets the slider to 1 and the text to "10".
            int.TryParse(Input.value, out newCount);
            if (newCount > _maxValue)
            {
                newCount = _maxValue;
            }
            else if (newCount < _minValue)
            {
                newCount = _minValue;
            }

            _slider.value = ToSliderValue(newCount);
            Input.value = newCount.ToString();
        }

        private void SliderOnChange()
        {
            // Turns the slider position back into a count: with a min of 1 and a max of 10 the
            // step is 1/9, so 0.333 gives 0.333*9 + 1 = 4. The count is a float that the "#"
            // format rounds for display, and a count of 0 formats as empty, which InputOnChange
            // skips.
            var count = UIProgressBar.current.value/_oneStepValue + _minValue;
            Input.value = count.ToString("#");
            var totalPrice = _price*count;
            _priceLabelCenter.text = totalPrice.ToString("#");
            UpdatePositiveButtonText(totalPrice);
        }

        private float ToSliderValue(int currentValue)
        {
            // Linear map into 0..1: a min of 1, a max of 10 and a value of 4 give (4-1)/9 = 0.333,
            // and equal bounds give 0.
            return _maxValue == _minValue ? 0f : ((float)currentValue - _minValue) / (_maxValue - _minValue);
        }
        
        private void UpdatePositiveButtonText(float totalPrice)
        {
            // Without an alternate text, the button keeps the text set by SetParameters.
            if (_alternatePositiveButtonText == null)
            {
                return;
            }

            // A total of 15 against 10 coins shows the alternate text, while a total equal to the
            // coins keeps the original.
            PositiveButton.Text = totalPrice > _coins ? _alternatePositiveButtonText : _originalPositiveButtonText;
            PositiveButton.ResetAndUpdateAnchors();
        }
    }
}
