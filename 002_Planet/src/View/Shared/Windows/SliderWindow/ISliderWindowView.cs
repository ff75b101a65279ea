/*
 * Input window whose SetParameters takes a current value between minValue and maxValue, plus
 * coins, a price, left and right messages, and flags for focus, multiline and TrueType font. It
 * also takes an optional alternate positive button text.
 */
using Planet.Enums.View;
using Planet.View.Shared.Windows.InputWindow;

namespace Planet.View.Shared.Windows.SliderWindow
{
    internal interface ISliderWindowView : IInputWindowView
    {
        void SetParameters(string windowName, string messageLeft, string messageRight, int currentValue, long coins, string positiveButton,
            string negativeButton, int minValue, int maxValue, long price, int maxChars = 0, bool focus = false,
            bool multiLine = true, bool trueTypeFont = false, string alternatePositiveButton = null);
    }
}
