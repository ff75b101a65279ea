/*
 * Dialog and message window contract whose only own member, Closed, passes an int and a Gender to
 * its subscriber.
 */
using System;
using Planet.Enums;
using Planet.View.Shared.Windows.DialogWindow;
using Planet.View.Shared.Windows.MessageWindow;
using UnityEngine;

namespace Planet.View.GenderAgeSelection
{
    public interface IGenderAgeSelectionWindowView : IDialogWindowView, IMessageWindowView
    {
        event Action<int, Gender> Closed;
    }
}
