/*
 * Dialog window with a checkbox. SetParameters adds checkbox text to the title and message, the
 * button texts default to null, and Value is a bool.
 */
using Planet.Enums.View;
using Planet.View.Shared.Windows.DialogWindow;

namespace Planet.View.Shared.Windows.DialogCheckboxWindow
{
    public interface IDialogCheckboxWindowView: IDialogWindowView
    {
        bool Value { get; }

        void SetParameters(string windowName, string messageText, string checkboxText, string positiveButton = null, string negativeButton = null);
    }
}
