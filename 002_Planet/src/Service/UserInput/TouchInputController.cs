/*
 * Combines an on-screen controls view and a finger input service into one touch input source.
 * Gesture events (build, dig, drag, look, pinch, select) are passed straight through to the finger
 * service, while move, fly, sneak and ready are raised here from view callbacks. Enable shows the
 * view but turns input on only after a delayed action; Disable and Release turn it off. Fly and
 * sneak events are dropped while disabled, but move and ready are not. Release returns the view
 * and finger service for the caller to release.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using Zenjector.Interface;

using Planet.Controller;
using Planet.View.Game.HUD.Controls;

namespace Planet.Service.UserInput
{
    public class TouchInputController : ITouchInputController
    {
        /// <summary>
        /// Set by a cast in the constructor, which throws if the injected view is not an
        /// ITouchControlsView.
        /// </summary>
        private readonly ITouchControlsView _controlsView;
        private readonly IDelayedStartLauncher _delayedStartLauncher;

        /// <summary>
        /// Records the latest Enable/Disable request immediately, while Enabled turns true only
        /// when the delayed action runs. The action checks this field, so a Disable during the
        /// delay cancels the pending switch-on.
        /// </summary>
        private bool _enabled;

        /// <summary>
        /// Gates the fly and sneak events below. It stays false from Enable until the delayed
        /// action has run.
        /// </summary>
        private bool Enabled { get; set; }

        private IFingerInputService FingerInputService { get; set; }

        public TouchInputController(IControlsView controlsView, IDelayedStartLauncher delayedStartLauncher,
            IFingerInputService fingerInputService)
        {
            _controlsView = (ITouchControlsView) controlsView;
            _delayedStartLauncher = delayedStartLauncher;
            _controlsView.PositionChanged += ControlsViewOnPositionChanged;
            _controlsView.SneakButtonClick += ControlsViewOnSneakButtonClick;
            _controlsView.Ready += ControlsViewOnReady;
            _controlsView.JumpButtonPress += ControlsViewOnJumpButtonPress;
            // The finger service is subscribed immediately on construction; Release calls the
            // matching Unsubscribe.
            FingerInputService = fingerInputService;
            FingerInputService.Subscribe();
        }

        /// <summary>
        /// These accessors register handlers directly on the finger service. Nothing in this class
        /// gates them by Enabled, and removing a handler here removes it there.
        /// </summary>
        public event Action<Vector2> Build
        {
            add { FingerInputService.Build += value; }

            remove { FingerInputService.Build -= value; }
        }

        public event Action<Vector2, DigEventArgs> Dig
        {
            add { FingerInputService.Dig += value; }

            remove { FingerInputService.Dig -= value; }
        }

        public event Action<Vector2> DigStart
        {
            add { FingerInputService.DigStart += value; }

            remove { FingerInputService.DigStart -= value; }
        }

        public event Action DigStop
        {
            add { FingerInputService.DigStop += value; }

            remove { FingerInputService.DigStop -= value; }
        }

        public event Action<Vector2> DragBegin
        {
            add { FingerInputService.DragBegin += value; }

            remove { FingerInputService.DragBegin -= value; }
        }

        public event Action<Vector2> DragEnd
        {
            add { FingerInputService.DragEnd += value; }

            remove { FingerInputService.DragEnd -= value; }
        }

        public event Action<Vector2> DragMove
        {
            add { FingerInputService.DragMove += value; }

            remove { FingerInputService.DragMove -= value; }
        }

        /// <summary>
        /// Unlike the forwarded events, this and the other field-like events are raised by the
        /// On... methods below from view callbacks.
        /// </summary>
        public event Action<bool> FlyDown;

        public event Action<bool> FlyModeSet;

        public event Action<bool> FlyUp;

        public event Action<Vector3> Look
        {
            add { FingerInputService.Look += value; }

            remove { FingerInputService.Look -= value; }
        }

        public event Action<Vector2> Move;

        public event Action PinchBegin
        {
            add { FingerInputService.PinchBegin += value; }

            remove { FingerInputService.PinchBegin -= value; }
        }

        public event Action PinchEnd
        {
            add { FingerInputService.PinchEnd += value; }

            remove { FingerInputService.PinchEnd -= value; }
        }

        public event Action<Vector2, float> PinchMove
        {
            add { FingerInputService.PinchMove += value; }

            remove { FingerInputService.PinchMove -= value; }
        }

        public event Action Ready;

        public event Action<bool, Vector2> Select
        {
            add { FingerInputService.Select += value; }

            remove { FingerInputService.Select -= value; }
        }

        public event Action<bool> SneakModeSet;

        /// <summary>
        /// Stopping pending delayed actions first keeps the enable action from running after
        /// release. Disable then closes the view and stops the finger controller before it is
        /// unsubscribed. Both returned items are cast, which throws if either does not implement
        /// IReleasable.
        /// </summary>
        public virtual IList<IReleasable> Release()
        {
            _delayedStartLauncher.StopAll();

            Disable();
            FingerInputService.Unsubscribe();

            return new List<IReleasable> {(IReleasable) _controlsView, (IReleasable) FingerInputService};
        }

        public void Disable()
        {
            // Both flags are cleared together, so fly and sneak events stop at once rather than
            // after a delay.
            _enabled = Enabled = false;
            FingerInputService.StopController();
            _controlsView.Close();
        }

        public void Enable()
        {
            _enabled = true;

            // Example: Enable followed by Disable before the action fires leaves _enabled false.
            // The action then returns early, and neither Enabled nor the finger service's Enabled
            // is set.
            _delayedStartLauncher.PerformAction(() =>
            {
                if (!_enabled)
                {
                    return;
                }

                FingerInputService.Enabled = Enabled = true;
            }, 50L, true, false);

            // The view is shown at once, before input is enabled by the delayed action.
            _controlsView.Show();
        }

        public void FinishDig(float elapsedTime)
        {
            FingerInputService.FinishDig(elapsedTime);
        }

        public void InitializeRotationAngle(Vector2 angle)
        {
            FingerInputService.InitializeRotationAngle(angle);
        }

        public void SetChatDeadAreaEnabled(bool state)
        {
            FingerInputService.SetChatDeadAreaEnabled(state);
        }

        public void SetControlsDeadAreas(IEnumerable<Rect> rects)
        {
            FingerInputService.SetControlsDeadAreas(rects);
        }

        public void SetDeadAreas(List<Rect> rects, Rect chatDropdownRect)
        {
            FingerInputService.SetDeadAreas(rects);
            // The chat dropdown rectangle is excluded from the joystick, while the other
            // rectangles go to the finger service.
            _controlsView.Joystick.SetExclusionArea(chatDropdownRect);
        }

        public void SetIsNewBlockSelected(bool isNewBlock)
        {
            FingerInputService.SetIsNewBlockSelected(isNewBlock);
        }

        public void SetJoystickVisibility(bool isVisible)
        {
            _controlsView.Joystick.Visible = isVisible;
        }

        public void SetLeftHandMode(bool isLeftHand)
        {
            // Layout changes rebuild the view, so the handler is hooked again to refresh dead
            // areas once it is ready; hooked before the call so a Ready raised during it is not
            // missed.
            _controlsView.Ready += ControlsViewOnReady;
            _controlsView.SetLeftHandMode(isLeftHand);
        }

        public void SetOffset(int offset)
        {
            // Re-hooks Ready before changing the offset, for the same reason as in
            // SetLeftHandMode.
            _controlsView.Ready += ControlsViewOnReady;
            _controlsView.SetOffset(offset);
        }

        public void SetScale(float buttonsScale, float joysticksScale)
        {
            _controlsView.SetScale(buttonsScale, joysticksScale);
        }

        public void SetUsingMode(bool isUsing = false)
        {
            FingerInputService.SetUsingMode(isUsing);
        }

        private void ControlsViewOnJumpButtonPress(bool state)
        {
            OnFlyUp(state);
        }

        private void ControlsViewOnPositionChanged(Vector2 vector2)
        {
            // Movement is raised even while disabled. After each move, the joystick's DeadArea is
            // passed to the finger service's SetIgnoreFingerIndex.
            OnMove(vector2);
            FingerInputService.SetIgnoreFingerIndex(_controlsView.Joystick.DeadArea);
        }

        private void ControlsViewOnReady()
        {
            // Unhooking makes the handler run once per hook. The constructor, SetLeftHandMode and
            // SetOffset each add it again. Dead areas are updated before Ready is raised, so
            // listeners see the current layout.
            _controlsView.Ready -= ControlsViewOnReady;
            SetControlsDeadAreas(_controlsView.DeadAreas);
            OnReady();
        }

        private void ControlsViewOnSneakButtonClick()
        {
            // The view's sneak flag flips even while disabled, but OnSneakModeSet raises the event
            // only when enabled.
            _controlsView.IsSneakMode = !_controlsView.IsSneakMode;
            OnSneakModeSet(_controlsView.IsSneakMode);
        }

        protected void OnFlyDown(bool state)
        {
            if (!Enabled)
            {
                return;
            }

            // Copying the delegate to a local keeps the null check and the invoke on the same
            // instance if a handler is removed concurrently.
            Action<bool> handler = FlyDown;
            handler?.Invoke(state);
        }

        protected void OnFlyModeSet(bool isFlyMode)
        {
            if (!Enabled)
            {
                return;
            }

            Action<bool> handler = FlyModeSet;
            handler?.Invoke(isFlyMode);
        }

        private void OnFlyUp(bool state)
        {
            if (!Enabled)
            {
                return;
            }

            Action<bool> handler = FlyUp;
            handler?.Invoke(state);
        }

        private void OnMove(Vector2 vector2)
        {
            // Not gated by Enabled, unlike the fly and sneak raisers.
            Action<Vector2> handler = Move;
            handler?.Invoke(vector2);
        }

        private void OnReady()
        {
            Action handler = Ready;
            handler?.Invoke();
        }

        private void OnSneakModeSet(bool isSneakMode)
        {
            if (!Enabled)
            {
                return;
            }

            Action<bool> handler = SneakModeSet;
            handler?.Invoke(isSneakMode);
        }
    }
}
