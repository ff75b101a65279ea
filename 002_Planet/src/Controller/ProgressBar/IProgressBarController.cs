/*
 * Declares a progress bar view with a read-write value, SetProgress and ChangeProgress methods, a
 * back-button toggle, a label setter and a cancel event.
 */
using System;

namespace Planet.Controller.ProgressBar
{
    public interface IProgressBarController : IInteractableViewController
    {
        event Action CancelButtonClicked;

        int ProgressBarValue { get; set; }

        void ChangeProgress(int diff);

        void EnableBackButton(bool value);

        void SetGameTypeLabel(string gameModeText);

        void SetProgress(int value);

        void Show();
    }
}
