/*
 * Declares a checkbox dialog whose Closed event reports the button and a bool; it hides the
 * inherited single-argument Closed of IDialogWindowController.
 */
using System;
using Planet.Controller.Shared.Windows.DialogWindow;
using Planet.Enums.View;

namespace Planet.Controller.Shared.Windows.DialogCheckboxWindow
{
    public interface IDialogCheckboxWindowController : IDialogWindowController
    {
        event Action<WindowButtonType, bool> Closed;

        void ShowChangesRollbackDialog(string ttlValue);
        void ShowSpawnZoneSurvivalRestrictionDialog();
    }
}
