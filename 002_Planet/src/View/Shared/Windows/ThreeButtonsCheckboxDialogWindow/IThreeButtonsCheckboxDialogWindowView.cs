/*
 * Three-button dialog window that also exposes a bool Value, in the same way the checkbox dialog
 * does.
 */
using Planet.Enums.View;
using Planet.View.Shared.Windows.DialogWindow;
using Planet.View.Shared.Windows.ThreeButtonDialogWindow;
namespace Planet.View.Shared.Windows.ThreeButtonsCheckboxDialogWindow
{
    internal interface IThreeButtonsCheckboxDialogWindowView : IThreeButtonsDialogWindowView
    {
        bool Value { get; }

    }
}
