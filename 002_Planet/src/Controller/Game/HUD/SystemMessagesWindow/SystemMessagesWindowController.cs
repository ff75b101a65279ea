/*
 * Feeds the system messages window. Typed messages become colours (white for a message, yellow for
 * a warning with a warning sound, red for an error) and go to the view with an empty first
 * argument. Setup, scale, parent and clearing pass straight through.
 */
using System;
using Planet.Controller.Audio;
using Planet.Enums;
using Planet.View.Factory;
using Planet.View.Game.HUD.OnScreenMessagesWindow.SystemMessagesWindowView;
using Planet.View.Shared.OnScreenMessage;
using UnityEngine;

namespace Planet.Controller.Game.HUD.SystemMessagesWindow
{
    internal class SystemMessagesWindowController : ViewController, ISystemMessagesWindowController
    {
        private readonly IAudioController _audioController;
        private readonly ISystemMessagesWindowView _view;

        public SystemMessagesWindowController(ISystemMessagesWindowView view, IAudioController audioController)
            : base(view)
        {
            _view = view;
            _audioController = audioController;
        }

        /// <summary>
        /// Exposes the transform cached on the view's widget rather than the widget itself.
        /// </summary>
        public Transform Widget
        {
            get { return _view.Widget.cachedTransform; }
        }

        /// <summary>
        /// Only the three listed types are accepted; any other value throws
        /// ArgumentOutOfRangeException before anything is shown or played.
        /// </summary>
        public void Add(string message, SystemMessagesType messagesType, MessageSpriteType messageSpriteType = MessageSpriteType.None)
        {
            Color color;
            switch (messagesType)
            {
                case SystemMessagesType.Message:
                    color = Color.white;
                    break;
                case SystemMessagesType.Warning:
                    color = Color.yellow;
                    // Only warnings play a sound, and it starts before the message reaches the
                    // view.
                    _audioController.PlayWarning();
                    break;
                case SystemMessagesType.Error:
                    color = Color.red;
                    break;
                default:
                    throw new ArgumentOutOfRangeException("messagesType", messagesType, null);
            }

            Add(message, color, messageSpriteType);
        }

        public void Clear()
        {
            _view.Clear();
        }

        /// <summary>
        /// Hands the window limits, display time, pivot and hotbar widget to the view in one call.
        /// </summary>
        public void Initialize(int maxMessagesCount, int maxLinesCount, int showTimeInSecs, UIWidget.Pivot pivot, UIWidget hotbarWidget)
        {
            _view.Initialize(maxMessagesCount, maxLinesCount, showTimeInSecs, pivot, hotbarWidget);
        }

        public void SetScale(float scale)
        {
            _view.SetScale(scale);
        }

        public void SetVerticalParent(Transform parent)
        {
            _view.SetVerticalParent(parent);
        }

        /// <summary>
        /// Direct colour overload, and also the final step of the typed Add; it always passes an
        /// empty string as the view's first argument.
        /// </summary>
        public void Add(string message, Color color, MessageSpriteType messageSpriteType = MessageSpriteType.None)
        {
            _view.Add(string.Empty, message, color, messageSpriteType);
        }
    }
}
