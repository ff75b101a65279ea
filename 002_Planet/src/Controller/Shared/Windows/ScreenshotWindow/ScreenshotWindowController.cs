/*
 * Shows a screenshot texture in an input-style window with ads always turned off. When the view
 * closes, the button, the typed message and the texture are passed unchanged to the single Closed
 * subscriber.
 */
using System;
using Planet.Controller.Shared.AdsTools;
using Planet.Controller.Shared.Windows.InputWindow;
using Planet.Enums.View;
using Planet.View;
using Planet.View.Shared.Windows.ScreenshotWindow;
using UnityEngine;

namespace Planet.Controller.Shared.Windows.ScreenshotWindow
{
    internal class ScreenshotWindowController : InputWindowController, IScreenshotWindowController
    {
        /// <summary>
        /// Backing delegate for Closed. The add accessor replaces any earlier handler, so it holds
        /// at most one.
        /// </summary>
        private Action<WindowButtonType, string, Texture2D> _closed;
        /// <summary>
        /// Hides the base View with a typed cast. The cast holds because the constructor passes an
        /// IScreenshotWindowView to the base.
        /// </summary>
        public new IScreenshotWindowView View => (IScreenshotWindowView) base.View;

        protected override bool ShowAds
        {
            // Always false, so this window never shows ads, whatever the base setting is.
            get { return false; }
        }
        
        public ScreenshotWindowController(IViewStack viewStack, IScreenshotWindowView view, IModalViewStack modalViewStack, IAdsToolsController adsToolsController) 
            : base(viewStack, view, modalViewStack, adsToolsController)
        {
            // Subscribes to the view's three-argument Closed event, which carries the message and
            // texture along with the button.
            View.Closed += ViewOnClosed;
        }
        
        public event Action<WindowButtonType, string, Texture2D> Closed
        {
            add
            {
                _closed = null;
                _closed += value;
            }
            remove { _closed -= value; }
        }

        public void Show(Texture2D texture)
        {
            View.SetParameters(texture);
            ShowView(true);
        }

        private void ViewOnClosed(WindowButtonType buttonType, string message, Texture2D texture)
        {            
            OnClosed(buttonType, message, texture);
        }

        private void OnClosed(WindowButtonType buttonType, string message, Texture2D texture)
        {
            _closed?.Invoke(buttonType, message, texture);
        }
    }
}
