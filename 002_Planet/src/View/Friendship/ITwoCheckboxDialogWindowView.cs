using System;
using Planet.Enums.View;
using Planet.View.Shared.Windows.DialogWindow;

namespace Planet.View.Friendship
{
    /// <summary>
    /// Provides API of dialog window with two checkboxes
    /// </summary>
    public interface ITwoCheckboxDialogWindowView : IDialogWindowView
    {
        /// <summary>
        /// Called when window is closed with pressed button and states of both checkboxes
        /// </summary>
        event Action<WindowButtonType, bool, bool> Closed;

        /// <summary>
        /// Sets texts and checkbox states of the window
        /// </summary>
        /// <param name="windowName">Window caption</param>
        /// <param name="messageText">Message text</param>
        /// <param name="positiveButton">Positive button text</param>
        /// <param name="negativeButton">Negative button text</param>
        /// <param name="firstCheckbox">Initial state of the first checkbox</param>
        /// <param name="firstCheckboxText">Text of the first checkbox</param>
        /// <param name="secondCheckbox">Initial state of the second checkbox</param>
        /// <param name="secondCheckboxText">Text of the second checkbox</param>
        void SetParameters(string windowName, string messageText, string positiveButton, string negativeButton, bool firstCheckbox, string firstCheckboxText, bool secondCheckbox, string secondCheckboxText);
    }
}
