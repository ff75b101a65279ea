/*
 * Window for posting a screenshot with a caption. SetParameters shows the given texture and sets
 * the title, the Post and Cancel buttons and a 64-character limit. On close, Closed reports the
 * button type, the entered text and the texture read back from the UITexture.
 */
using Planet.View.UIRootInheritor;
using Planet.Controller;
using Planet.Enums;
using Planet.Enums.View;
using Planet.Service.Localization;
using Planet.View.Shared.Windows.InputWindow;
using System;
using UnityEngine;
using Zenjector.Impl;
using Zenjector.Interface;
using Zenjector.Module;

namespace Planet.View.Shared.Windows.ScreenshotWindow
{
    public sealed class ScreenshotWindowView : InputWindowView, IScreenshotWindowView
    {
        [Specify("Screenshot")] private UITexture _screenshot;

        public ScreenshotWindowView([Resource("Prefabs/View/Shared/Windows/ScreenshotWindow", ScenePath = "UIRoot/ModalWindowsPanel")] Zenjector.TestableGameObject obj,
            IDelayedStartLauncher delayedStartLauncher, IUIRootInheritor inheritor, [Resource("Fonts/TTF/Arial")] Font unityFont,
            [Resource("Fonts/MolotFont")] UIFont nguiFont, IUnityEventService eventService, ILocalizationService localizationService)
            : base(obj, delayedStartLauncher, inheritor, unityFont, nguiFont, eventService, localizationService)
        {
            // Makes the image match the screen's aspect ratio while keeping its height, using
            // integer arithmetic: a height of 300 on a 1920x1080 screen gives 300*1920/1080 = 533.
            _screenshot.width = _screenshot.height*Screen.width/Screen.height;
        }

        #region IScreenshotWindowView

        public event Action<WindowButtonType, string, Texture2D> Closed;

        public void SetParameters(Texture2D texture)
        {
            _screenshot.mainTexture = texture;
            SetParameters(LangResources.Messages.ScreenshotName, null, null, LangResources.Windows.Post, LangResources.Windows.Cancel, MaxMessageLength,
                true, true);
        }

        #endregion

        protected override void OnClosed(WindowButtonType result)
        {
            var message = InputText;
            // The texture is taken from the widget rather than kept separately, so it is whatever
            // was last assigned to mainTexture.
            OnClosed(result, message, (Texture2D) _screenshot.mainTexture);
        }

        private void OnClosed(WindowButtonType buttonType, string message, Texture2D texture)
        {
            var handler = Closed;
            if (handler != null)
            {
                handler(buttonType, message, texture);
            }
        }


        private const int MaxMessageLength = 64;
    }
}
