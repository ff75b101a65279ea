/*
 * Shows a modal window with a title, a message and a negative button. It shrinks the message text
 * when the window would be taller than the screen allows. The constructor records the prefab's
 * font size and applies the alternative design, and that virtual call also runs subclass
 * overrides. Show and Close write the window's text to the report log.
 */
using Planet.Enums;
using Planet.Service.Localization;
using Planet.Tools;
using Planet.View.UIRootInheritor;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;
using Zenjector.Module;
using Constants = Planet.Enums.Constants;

namespace Planet.View.Shared.Windows.MessageWindow
{
#pragma warning disable 0649

    public class MessageWindowView : ModalView, IMessageWindowView
    {
        public MessageWindowView(
            [Resource("Prefabs/View/Shared/Windows/MessageWindow", ScenePath = "UIRoot/ModalWindowsPanel")] TestableGameObject obj,
            IUIRootInheritor inheritor, 
            ILocalizationService localizationService
        )
            : base(obj, inheritor, localizationService)
        {
            DefaultMessageFontSize = MessageLabel.fontSize;

            ChangeInterfaceDesign();
        }

        /// <summary>
        /// An empty message gets font size 0. The resize handler is attached only when the label
        /// has no line limit (maxLineCount 0).
        /// </summary>
        public virtual void SetParameters(string windowName, string messageText, string negativeButton = null)
        {
            MessageLabel.overflowMethod = UILabel.Overflow.ResizeHeight;
            MessageLabel.text = messageText;
            MessageLabel.fontSize = string.IsNullOrEmpty(messageText) ? 0 : DefaultMessageFontSize;
            MessageLabel.multiLine = true;

            if(MessageLabel.maxLineCount == 0)
                Background.onChange += BackgroundOnChange;

            base.SetParameters(windowName, negativeButton);
        }

        public override void Close()
        {
            base.Close();

            // The log shows the window title when the message is empty, otherwise at most the
            // first 50 characters of the message.
            SLogger.LogToReport(SLogger.LogComponents.GUI, $"Close [{(string.IsNullOrEmpty(MessageLabel.text) ? WindowLabel.text : MessageLabel.text.Substring(0, Mathf.Min(MessageLabel.text.Length, 50)))}]");
        }

        public override void Show()
        {
            base.Show();
            SLogger.LogToReport(SLogger.LogComponents.GUI, $"Show [{(string.IsNullOrEmpty(MessageLabel.text) ? WindowLabel.text : MessageLabel.text.Substring(0, Mathf.Min(MessageLabel.text.Length, 50)))}]");
        }

        [Specify(nameof(Background))]
        protected virtual UISprite Background { get; set; }

        [Specify(nameof(MessageLabel))]
        protected virtual UILabel MessageLabel { get; set; }

        protected int DefaultMessageFontSize { get; private set; }

        protected bool IsShrinking { get; private set; }

        /// <summary>
        /// Clearing onChange makes this handler run once per SetParameters and also removes any
        /// other onChange handlers. Available height is Z minus Offset.First. For example, Z 1000
        /// and offset 100 give 900; a background of 1000 holding a label of 800 leaves a margin of
        /// 200, so the label shrinks to 700.
        /// </summary>
        protected virtual void BackgroundOnChange()
        {
            Background.onChange = null;
            var labelOffset = Background.height - MessageLabel.height;
            var height = Planet.Tools.Tools.NGUIScreenResolution.Z - Offset.First;
            IsShrinking = height < Background.height;

            if (IsShrinking)
            {
                MessageLabel.overflowMethod = UILabel.Overflow.ShrinkContent;
                MessageLabel.height = height - labelOffset;
            }
        }

        protected virtual void ChangeInterfaceDesign()
        {
            // Only the alternative design changes the background: the sprite named
            // "Inventory/05_ButExit" is replaced with the blue one.
            if (!Constants.IsAlternativeDesign)
                return;

            if (Background.spriteName == "Inventory/05_ButExit")
                Background.spriteName = "BlueBackgroundWithWhiteBorder";
        }
    }
}
