using System;
using Planet.Controller.Shared.Windows.InputWindow;
using Planet.Enums.View;

namespace Planet.Controller.Shared.Windows.SliderWindow
{
    public interface ISliderWindowController : IInputWindowController
    {
        event Action<WindowButtonType, int> Closed;

        /// <summary>
        /// currentValue should be between minValue and maxValue; price is shown with it.
        /// </summary>
        void Show(int minValue, int maxValue, int currentValue, long price);
    }
}
