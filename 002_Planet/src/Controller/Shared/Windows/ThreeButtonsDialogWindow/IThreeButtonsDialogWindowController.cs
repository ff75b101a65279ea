using System;
using Planet.Enums.View;
using Zenjector.Interface;
using Planet.Controller.Shared.Windows.DialogWindow;

namespace Planet.Controller.Shared.Windows.ThreeButtonsDialogWindow
{
    /// <summary>
    /// Controller of dialog window with three buttons
    /// </summary>
    public interface IThreeButtonsDialogWindowController : IDialogWindowController
    {
        /// <summary>
        /// Raised when any of buttons pressed.
        /// First argument is type of pressed button.
        /// </summary>
        event Action<WindowButtonType> Closed;

        /// <summary>
        /// Gives the look radius used at start and the final look radius.
        /// </summary>
        void ShowApplicationCrashedLastTimeDialog(int startLookRadius, int finalLookRadius);
        void ShowChangeInSpawnZoneWithRentableChunksAvailableDialog(bool isRentAvailable);
        /// <summary>
        /// Shown when the connection to the server is lost.
        /// </summary>
        void ShowLostConnectionDialog();
    }
}
