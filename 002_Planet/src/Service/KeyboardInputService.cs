/*
 * Presents the finger input service under the keyboard input interface and adds an Escape key
 * check. Its gameplay events use custom accessors that attach handlers directly to the finger
 * service's events, and the remaining setters forward to it. Enable and Disable start or stop
 * finger handling only on standalone builds. On every platform, Lock records whether Enable or
 * Disable was called last.
 */
using System;
using Planet.Service.UserInput;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;

namespace Planet.Service
{
    public class KeyboardInputService : TestableComponent, IKeyboardInputService
    {
        private const float DoublePressTime = 0.5f;
        private bool _enabled;
        private Vector2 _rotationAngle = Vector2.zero;
        private float _spaceButtonPressedTime;

        public event Action<bool, Vector2> Select
        {
            // Handlers added here are stored on the finger service, so its Release also drops
            // them.
            add => FingerInputService.Select += value;
            remove => FingerInputService.Select -= value;
        }

        public event Action DigStop
        {
            add => FingerInputService.DigStop += value;
            remove => FingerInputService.DigStop -= value;
        }

        public event Action<Vector2> Build
        {
            add => FingerInputService.Build += value;
            remove => FingerInputService.Build -= value;
        }

        public event Action<Vector2> DragBegin
        {
            add => FingerInputService.DragBegin += value;
            remove => FingerInputService.DragBegin -= value;
        }

        public event Action<Vector2, DigEventArgs> Dig
        {
            add => FingerInputService.Dig += value;
            remove => FingerInputService.Dig -= value;
        }

        public event Action<Vector2> DigStart
        {
            add => FingerInputService.DigStart += value;
            remove => FingerInputService.DigStart -= value;
        }

        public event Action<Vector2> DragMove
        {
            add => FingerInputService.DragMove += value;
            remove => FingerInputService.DragMove -= value;
        }

        public event Action<Vector2> DragEnd
        {
            add => FingerInputService.DragEnd += value;
            remove => FingerInputService.DragEnd -= value;
        }

        public KeyboardInputService(
            [Specify(Path = "Scripts")] TestableGameObject obj,
            IFingerInputService fingerInputService,
            IUnityEventService eventService) : base(obj)
        {
            FingerInputService = fingerInputService;
            // Update is hooked here so Escape is checked on each Update the event service raises.
            eventService.Update += EventServiceOnUpdate;
        }


        public void EventServiceOnUpdate()
        {
            // GetKeyUp is true only on the frame the key is released, so one press raises
            // EscapePressed once.
            if (Input.GetKeyUp(KeyCode.Escape)) OnEscapePressed();
        }

        public bool Lock { get; set; }

        public event Action EscapePressed;

        private void OnEscapePressed()
        {
            if (EscapePressed != null)
                EscapePressed();
        }

        protected IFingerInputService FingerInputService { get; set; }

        /// <summary>
        /// Only stores the value; nothing in this class passes it to the finger service.
        /// </summary>
        public Vector2 RotationAngle
        {
            get => _rotationAngle;
            set => _rotationAngle = value;
        }

        public void Enable()
        {
            // The _enabled flag stops repeated Enable calls on standalone from starting and
            // subscribing the finger service again. In the editor only the flag changes.
            if (Planet.Tools.DeviceInfo.IsStandalone || Planet.Tools.DeviceInfo.IsEditor)
            {
                if (Planet.Tools.DeviceInfo.IsStandalone && !_enabled)
                {
                    FingerInputService.StartController();
                    FingerInputService.Subscribe();
                }
                _enabled = true;
            }

            Lock = true;
        }

        public void Disable()
        {
            // Disable does not check _enabled, so on standalone each call stops and unsubscribes
            // the finger service; removing handlers that are not attached has no effect.
            if (Planet.Tools.DeviceInfo.IsStandalone || Planet.Tools.DeviceInfo.IsEditor)
            {
                _enabled = false;
                if (Planet.Tools.DeviceInfo.IsStandalone)
                {
                    FingerInputService.StopController();
                    FingerInputService.Unsubscribe();
                }
            }

            Lock = false;
        }

        public void FinishDig(float elapsedTime)
        {
            FingerInputService.FinishDig(elapsedTime);
        }

        public void SetControlsDeadAreas(System.Collections.Generic.IEnumerable<Rect> rects)
        {
            FingerInputService.SetControlsDeadAreas(rects);
        }

        public void SetDeadAreas(System.Collections.Generic.List<Rect> rects)
        {
            FingerInputService.SetDeadAreas(rects);
        }

        public void SetChatDeadAreaEnabled(bool state)
        {
            FingerInputService.SetChatDeadAreaEnabled(state);
        }

        public void SetIsNewBlockSelected(bool isNewBlock)
        {
            FingerInputService.SetIsNewBlockSelected(isNewBlock);
        }

        /// <summary>
        /// The parameter defaults to false, so a call with no argument leaves using mode.
        /// </summary>
        public void SetUsingMode(bool isUsing = false)
        {
            FingerInputService.SetUsingMode(isUsing);
        }
    }
}
