/*
 * Declares the update-notice window contract: a three-button dialog that shows either a
 * maintenance notice or an update notice, and its Closed event reports the pressed button together
 * with the update urgency.
 */
using System;
using Planet.Controller.Shared.Windows.ThreeButtonsDialogWindow;
using Planet.Enums;
using Planet.Enums.View;
using Planet.Model.View.GameConfiguration;

namespace Planet.Controller.MainMenu.UpdateWindow
{
    public interface IUpdateWindowController : IThreeButtonsDialogWindowController
    {
        event Action<WindowButtonType, ClientUpdateUrgency> Closed;

        void ShowServerMaintenanceInfo(LocalizationCaptions serverUpdateInfo);
        void ShowUpdateInfo(ClientUpdateUrgency clientUpdateUrgency, LocalizationCaptions serverUpdateInfo);
    }
}
