/*
 * Dialog window that exposes an int Value and a call to reset its slider value.
 */
using Planet.Enums.View;
using Planet.View.Shared.Windows.DialogWindow;

namespace Planet.View.Shared.Windows.RateUsWindowView
{
    public interface IRateUsWindowView: IDialogWindowView
    {
        int Value { get; }

        void ResetSliderValue();
    }
}
