/*
 * Dialog and message window contract that only adds SetParameters, which takes the application
 * name.
 */
using Planet.View.Shared.Windows.DialogWindow;
using Planet.View.Shared.Windows.MessageWindow;

namespace Planet.View.MainMenu.GDPRConsentWindow
{
    public interface IGDPRConsentWindowView : IDialogWindowView, IMessageWindowView
    {
        void SetParameters(string applicationName);
    }
}
