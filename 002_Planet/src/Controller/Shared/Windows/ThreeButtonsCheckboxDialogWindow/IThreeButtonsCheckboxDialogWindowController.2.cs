using System;
using Planet.Controller.Shared.Windows.ThreeButtonsDialogWindow;
using Planet.Enums.View;

namespace Planet.Controller.Shared.Windows.ThreeButtonsCheckboxDialogWindow
{
    public interface IThreeButtonsCheckboxDialogWindowController : IThreeButtonsDialogWindowController
    {
        /// <summary>
        /// Closed also returns the checkbox state.
        /// </summary>
        event Action<WindowButtonType, bool> Closed;

        void ShowSpawnZoneRestrictionDialog();
    }
}
