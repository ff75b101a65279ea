/*
 * Declares a spinner view that is shown with a WaitingType, a wait in seconds and a priority,
 * closed by priority, and that reports interruption with a WaitingType.
 */
using System;
using Planet.Enums;
using Planet.Scripts.Enums.View;
using UnityEngine;

namespace Planet.Controller.Shared.Spinner
{
    public interface ISpinnerController : IInteractableViewController
    {
        event Action<WaitingType> Interrupted;

        void Close(SpinnerPriority spinnerPriority = SpinnerPriority.None);
        void SetClearFlags(CameraClearFlags flags);
        /// <summary>
        /// Called with no arguments, this passes WaitingType.None, 3 seconds and
        /// SpinnerPriority.None.
        /// </summary>
        void Show(WaitingType waitingType = WaitingType.None, long waitingSeconds = 3, SpinnerPriority spinnerPriority = SpinnerPriority.None);
    }
}
