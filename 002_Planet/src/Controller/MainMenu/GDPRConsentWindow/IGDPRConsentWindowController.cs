/*
 * Modal view contract that shows a consent dialog for a given application name and raises Closed
 * with a WindowButtonType.
 */
using System;
using Planet.Enums.View;

namespace Planet.Controller.MainMenu.GDPRConsentWindow
{
    public interface IGDPRConsentWindowController : IModalBaseViewController
    {
        void ShowConsentDialog(string applicationName);

        event Action<WindowButtonType> Closed;
    }
}
