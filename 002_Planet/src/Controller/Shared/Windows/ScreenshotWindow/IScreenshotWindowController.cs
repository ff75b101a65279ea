/*
 * Screenshot window shown with a texture; its own Closed event returns the pressed button, a
 * string and the texture, alongside the inherited input-window events.
 */
using Zenjector.Interface;
using System;
using Planet.Controller.Shared.Windows.InputWindow;
using Planet.Enums.View;
using UnityEngine;
namespace Planet.Controller.Shared.Windows.ScreenshotWindow
{
    /// <summary>
    /// Controller of "Screenshot" window
    /// </summary>
    public interface IScreenshotWindowController : IViewController, IReleasable, IInputWindowController
    {
        event Action<WindowButtonType, string, Texture2D> Closed;

        void Show(Texture2D texture);
    }
}
