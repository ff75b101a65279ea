/*
 * Shows a window for picking an integer amount (rental days here) between bounds, along with a
 * price and the account's coins. Bad bounds are corrected before display. On close, the typed text
 * is parsed, clamped to the stored bounds, and reported with the button to the single Closed
 * subscriber.
 */
using System;
using Planet.Controller.Shared.AdsTools;
using Planet.Controller.Shared.Windows.InputWindow;
using Planet.Enums;
using Planet.Enums.View;
using Planet.Model.Options;
using Planet.Tools;
using Planet.View;
using Planet.View.Shared.Windows.SliderWindow;
using Planet.View.Store;
using UnityEngine;


namespace Planet.Controller.Shared.Windows.SliderWindow
{
    internal class SliderWindowController : InputWindowController, ISliderWindowController
    {
        private readonly IAccount _account;
        private readonly ISliderWindowView _view;
        /// <summary>
        /// Backing delegate for Closed. The add accessor clears it before adding, so at most one
        /// handler is kept.
        /// </summary>
        private Action<WindowButtonType, int> _closed;

        /// <summary>
        /// Set by Show and read by ViewOnClosed, so Show must run before the view can close with a
        /// sensible value.
        /// </summary>
        private int _maxValue, _minValue;

        public SliderWindowController(IViewStack viewStack, ISliderWindowView view, IModalViewStack modalViewStack,
            IAccount account, IAdsToolsController adsToolsController) : base(viewStack, view, modalViewStack, adsToolsController)
        {
            _view = view;
            _account = account;
        }
        
        public event Action<WindowButtonType, int> Closed
        {
            add
            {
                _closed = null;
                _closed += value;
            }
            remove { _closed -= value; }
        }
        
        public void Show(int minValue, int maxValue, int currentValue, long price)
        {
            // The current value is corrected against the bounds as passed, before the max is
            // repaired. For example, min 5, max 5 and current 7 gives current 5, then max 6.
            if (currentValue < minValue)
            {
                SLogger.LogError(SLogger.LogComponents.GUI, $"Current value {currentValue} is smaller than min value {minValue}");
                currentValue = minValue;
            }
            else if (currentValue > maxValue)
            {
                SLogger.LogError(SLogger.LogComponents.GUI, $"Current value {currentValue} is greater than max value {maxValue}");
                currentValue = maxValue;
            }
            if (minValue >= maxValue)
            {
                SLogger.LogError(SLogger.LogComponents.GUI, $"Min value {minValue} is >= than max value {maxValue}");
                // Forces at least two selectable values: min 10 and max 8 gives max 11.
                maxValue = minValue + 1;
            }
            _minValue = minValue;
            _maxValue = maxValue;
            // Digit count of the max, e.g. 30 gives 2, is passed to the view as the input's
            // character count.
            int maxCharactersNumber = maxValue.ToString().Length;
            _view.SetParameters(LangResources.ChunkRent.AmountOfDaysTitle, LangResources.ChunkRent.RentFor, 
                LangResources.Common.Days, currentValue, _account.Coins, LangResources.Windows.Ok, null, 
                minValue, maxValue, price, maxCharactersNumber, false, false, false, LangResources.Store.BuyCoins);
            ShowView();
        }
        
        /// <summary>
        /// Overrides the base handler without calling it. Only Positive calls Close, but a value is
        /// reported for every button.
        /// </summary>
        protected override void ViewOnClosed(WindowButtonType windowButtonType)
        {            
            if (windowButtonType == WindowButtonType.Positive)
            {
                Close();
            }
            int value;
            // A parsable entry is clamped and anything else falls back to the max. With bounds 1
            // to 30, "45" gives 30, "0" gives 1, and an empty entry gives 30.
            value = int.TryParse(_view.InputText, out value) ? Mathf.Clamp(value, _minValue, _maxValue) : _maxValue;
            OnClosed(windowButtonType, value);
        }

        private void OnClosed(WindowButtonType button, int value)
        {
            _closed?.Invoke(button, value);
        }
    }
}
