/*
 * An input window for chat messages with a colour picker. The picked colour is applied to the
 * input text as soon as it changes. On close, the Closed event reports the button, the text and
 * the colour. SetParameters fills in the standard captions and the maximum length, then sets the
 * colour.
 */
using System;
using Planet.Controller;
using Planet.Enums;
using Planet.Enums.View;
using Planet.Service.Localization;
using Planet.View.Shared.Windows.InputWindow;
using Planet.View.UIRootInheritor;
using Zenjector.Impl;
using Zenjector.Interface;
using UnityEngine;
using Zenjector.Module;
using Zenjector;

namespace Planet.View.Shared.Windows.ChatInputWindow
{
    internal sealed class ChatInputWindowView : InputWindowView, IChatInputWindowView
    {
        [Specify("ColorPicker", CreateIfMissing = true)]
        private ColorPicker _colorPicker;

        public ChatInputWindowView([Resource("Prefabs/View/Shared/Windows/ChatInputWindow", ScenePath = "UIRoot/ModalWindowsPanel")] TestableGameObject obj,
            IDelayedStartLauncher delayedStartLauncher,
            IUIRootInheritor inheritor,
            [Resource("Fonts/TTF/Arial")] Font unityFont,
            [Resource("Fonts/MolotFont")] UIFont nguiFont,
            IUnityEventService eventService,
            ILocalizationService localizationService)
            : base(obj, delayedStartLauncher, inheritor, unityFont, nguiFont, eventService, localizationService)

        {
            // The text colour is taken from the picker at construction, so typed text matches the
            // picker before any change.
            Input.activeTextColor = _colorPicker.Color;

            _colorPicker.ColorChanged += ColorPickerOnColorChanged;
            Obj.Transform.LocalScale = new Vector3(0.8f, 0.8f, 0.8f);
        }

        public event Action<WindowButtonType, string, Color> Closed;

        public void SetParameters(Color color, int maxChars)
        {
            // The shared input-window setup is applied first with localized captions and
            // OK/Cancel. The placeholder and colour are set after it.
            SetParameters(LangResources.Messages.YourMessage, null, null, LangResources.Windows.Ok, LangResources.Windows.Cancel, maxChars,
                true, true);

            Input.defaultText = LangResources.Messages.EnterMessage;
            _colorPicker.SetColor(color);
        }

        private void ColorPickerOnColorChanged(Color color)
        {
            Input.activeTextColor = color;
            // UpdateLabel redraws the text already entered, so the new colour shows at once.
            Input.UpdateLabel();
        }

        protected override void OnClosed(WindowButtonType result)
        {
            // The base class calls this override with only the button. It adds the current text
            // and the picker's colour for Closed listeners.
            OnClosed(result, InputText, _colorPicker.Color);
        }

        private void OnClosed(WindowButtonType buttonType, string message, Color color)
        {
            var handler = Closed;

            if (handler != null)
            {
                handler(buttonType, message, color);
            }
        }
    }
}
