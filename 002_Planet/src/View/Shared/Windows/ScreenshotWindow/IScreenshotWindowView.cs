/*
 * Input window that is set up with a Texture2D. Its Closed event reports the button type, a string
 * and a Texture2D.
 */
using System;
using UnityEngine;
using Planet.Enums.View;
using Planet.View.Shared.Windows.InputWindow;

namespace Planet.View.Shared.Windows.ScreenshotWindow
{
    public interface IScreenshotWindowView : IInputWindowView
    {
        event Action<WindowButtonType, string, Texture2D> Closed;

        void SetParameters(Texture2D texture);
    }
}
