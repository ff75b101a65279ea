/*
 * Input window used for chat that adds a colour and a character limit; maxChars defaults to 0. Its
 * Closed event reports the pressed button, the text and a colour.
 */
using Planet.Enums.View;
using System;
using Planet.View.Shared.Windows.DialogWindow;
using UnityEngine;

namespace Planet.View.Shared.Windows.ChatInputWindow
{
    public interface IChatInputWindowView : Windows.InputWindow.IInputWindowView
    {
        event Action<WindowButtonType, string, Color> Closed;

        void SetParameters(Color color, int maxChars = 0);
    }
}
