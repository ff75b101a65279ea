/*
 * Message window with positive and negative buttons. Closed reports the button type, and
 * CloseByOutsideClick is a settable flag. Both button texts default to null in SetParameters.
 */
using Planet.Enums.View;
using System;
using Planet.View.Shared.Windows.MessageWindow;

namespace Planet.View.Shared.Windows.DialogWindow
{
    public interface IDialogWindowView : IMessageWindowView
    {
        event Action<WindowButtonType> Closed;
        bool CloseByOutsideClick { get; set; }

        void SetParameters(string windowName, string messageText, string positiveButton = null, string negativeButton = null);
    }
}
