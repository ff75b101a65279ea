/*
 * Dialog window contract whose only added member is a Closed event carrying an int and a Gender.
 */
using System;
using Planet.Controller.Shared.Windows.DialogWindow;
using Planet.Enums;

namespace Planet.Controller.GenderAgeSelection
{
    public interface IGenderAgeSelectionWindowController : IDialogWindowController
    {
        event Action<int, Gender> Closed;
    }
}
