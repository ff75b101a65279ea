using Planet.Controller.Shared.Windows.DialogWindow;

namespace Planet.Controller.Shared.Windows.ThreeButtonsDialogWindow
{
    /// <summary>
    /// Dialogs with three buttons.
    /// </summary>
    public interface IThreeButtonsDialogWindowController : IDialogWindowController
    {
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
