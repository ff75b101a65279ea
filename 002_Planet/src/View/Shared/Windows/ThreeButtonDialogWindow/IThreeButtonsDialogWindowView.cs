/*
 * Dialog window that adds a neutral button text to SetParameters, with every button text
 * defaulting to null. It also takes a Configuration value nested in ThreeButtonsDialogWindowView.
 */
using Planet.Enums.View;
using Planet.View.Shared.Windows.DialogWindow;
namespace Planet.View.Shared.Windows.ThreeButtonDialogWindow
{
    public interface IThreeButtonsDialogWindowView : IDialogWindowView
    {

        void SetParameters(string windowName, string messageText, string positiveButton = null, string negativeButton = null, string neutralButton = null);

        void SetConfiguration(ThreeButtonsDialogWindowView.Configuration configuration);
    }
}
