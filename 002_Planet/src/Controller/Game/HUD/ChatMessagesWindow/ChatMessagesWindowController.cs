/*
 * Relays chat for the HUD. It gates incoming messages on the chat option, configures the view with
 * fixed instance and line limits, and republishes the view's click, resize and shrink events as
 * its own. Toggle, scroll, offset and size calls pass straight through to the view. A click on a
 * message is reduced to that message's author before it is raised.
 */
using System;
using System.Linq;
using Planet.Enums;
using Planet.Enums.View;
using Planet.Model.Network.Multiplayer;
using Planet.Model.Options;
using Planet.Tools;
using Planet.Tools.NGUIExtensions;
using Planet.View.Game.HUD.OnScreenMessagesWindow.ChatMessagesWindow;
using Planet.View.Shared.OnScreenMessage;
using UnityEngine;
using Zenjector.Interface;

namespace Planet.Controller.Game.HUD.ChatMessagesWindow
{
    internal class ChatMessagesWindowController : WidgetController, IChatMessagesWindowController
    {
        /// <summary>
        /// Reaches the view only through Initialize, together with MaxLinesCount.
        /// </summary>
        private const int MaxInstantiatedChatMessagesCount = 64;
        private const int MaxLinesCount = 2;
        private const int MaxMessagesCount = 8;
        private readonly IOptions _options;
        private readonly IChatMessagesWindowView _view;
        public event Action<bool> Resizing;
        public event Action<EnemyInfo> MessageClicked;
        public event Action ViewAreaShrunk;
        
        public ChatMessagesWindowController(IChatMessagesWindowView view, IOptions options) :
            base(view)
        {
            _view = view;
            _options = options;
            _view.MessageClicked += ViewOnMessageClicked;
            _view.Resizing += ViewOnResizing;
            _view.ViewAreaShrunk += ViewOnViewAreaShrunk;
        }
        
        public bool Toggle
        {
            get { return _view.ToggleState; }
            set { _view.ToggleState = value; }
        }
        
        public void Add(ChatMessageType messageType, EnemyInfo author, string mainMessage, string message, MessageSpriteType messageSpriteType = MessageSpriteType.None)
        {
            // Only the Message type is gated by EnableChat; with chat disabled such a message is
            // logged and dropped, while every other type is still shown. The message type itself
            // is never passed on to the view.
            if(messageType == ChatMessageType.Message && !_options.EnableChat)
            {
                SLogger.LogWarning(SLogger.LogComponents.GUI, () => "This shouldn't happen [ChatMessageWindowController.Add]");
                return;
            }
            _view.Add(author, mainMessage, message, messageSpriteType);
        }
        
        public void ClearChat()
        {
            _view.Clear();
        }
        
        public void Initialize(int width, int colliderWidth, Vector2 maxSize, int maxVisibleHeight, AnchorAdvanced anchor)
        {
            // The height is capped at 144, while x is the collider width. A maxVisibleHeight of
            // 200 gives (colliderWidth, 144), and one of 100 gives (colliderWidth, 100). The
            // uncapped maxVisibleHeight is still passed to the view separately.
            var realHeight = new Vector2(colliderWidth, MathU.Min(maxVisibleHeight, 144));
            _view.Initialize(width, realHeight, MaxInstantiatedChatMessagesCount, MaxLinesCount, maxSize, maxVisibleHeight, anchor);
        }
        
        public void ResetSize()
        {
            _view.ResetSize();
        }
        
        public void Scroll(float value)
        {
            _view.Scroll(value);
        }
        
        public void SetOffset(int offset)
        {
            _view.SetOffset(offset);
        }
        
        public void SetToggleState()
        {
            _view.SetToggleState();
        }
        
        private void ViewOnMessageClicked(IOnScreenMessage onScreenMessage)
        {
            // Subscribers receive only the author, not the message object.
            OnMessageClicked(onScreenMessage.Author);
        }
        
        private void ViewOnResizing(bool state)
        {
            OnResizing(state);
        }
        
        private void ViewOnViewAreaShrunk()
        {
            OnViewAreaShrunk();
        }
        
        protected virtual void OnMessageClicked(EnemyInfo author)
        {
            Action<EnemyInfo> handler = MessageClicked;
            handler?.Invoke(author);
        }
        
        protected virtual void OnResizing(bool state)
        {
            Action<bool> handler = Resizing;
            handler?.Invoke(state);
        }

        protected virtual void OnViewAreaShrunk()
        {
            Action handler = ViewAreaShrunk;
            handler?.Invoke();
        }
    }
}
