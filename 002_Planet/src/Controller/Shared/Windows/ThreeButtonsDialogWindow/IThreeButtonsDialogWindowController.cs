using System;
using Planet.Enums.View;
using Zenjector.Interface;

namespace Planet.Controller.Shared.Windows.ThreeButtonsDialogWindow
{
    /// <summary>
    /// Controller of dialog window with three buttons
    /// </summary>
    public interface IThreeButtonsDialogWindowController : IModalViewController
    {
        /// <summary>
        /// Raised when any of buttons pressed.
        /// First argument is type of pressed button.
        /// </summary>
        event Action<WindowButtonType> Closed;

        /// <summary>
        /// Shows window with specified title, message, text on buttons. Specifies visibility of apply button
        /// </summary>
        void Show(string title, string description, string appluButtonText, string cancelButtonText, string skipButtonText, bool isApplyButtonActive);
    }
}
