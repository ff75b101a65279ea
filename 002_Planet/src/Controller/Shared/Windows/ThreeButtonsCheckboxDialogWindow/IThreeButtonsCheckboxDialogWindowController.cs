using System;
using Planet.Controller.Shared.Windows.ThreeButtonsDialogWindow;
using Planet.Enums.View;
using Zenjector.Interface;

namespace Planet.Controller.Shared.Windows.ThreeButtonsCheckboxDialogWindow
{
    /// <summary>
    /// Controller of dialog window with three button and one check box
    /// </summary>
    public interface IThreeButtonsCheckboxDialogWindowController : IThreeButtonsDialogWindowController
    {
        /// <summary>
        /// Raised when any of buttons pressed.
        /// First argument is type of button.
        /// Second argument is state of check box.
        /// </summary>
        event Action<WindowButtonType, bool> Closed;

        void ShowSpawnZoneRestrictionDialog();
    }
}
