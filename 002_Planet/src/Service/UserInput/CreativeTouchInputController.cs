/*
 * Adds creative-mode fly controls to the base touch controller. Each fly button click flips the
 * view's fly flag and reports the new value, and sneak button presses are forwarded as fly-down
 * input. Both handlers are attached in the constructor and detached in Release before the base
 * release runs.
 */
using System.Collections.Generic;

using UnityEngine;

using Zenjector.Interface;

using Planet.Controller;
using Planet.View.Game.HUD.Controls;

namespace Planet.Service.UserInput
{
    public class CreativeTouchInputController : TouchInputController, ICreativeTouchInputController
    {
        private readonly ICreativeControlsView _creativeControlsView;

        public CreativeTouchInputController(IControlsView controlsView, IDelayedStartLauncher delayedStartLauncher,
            IFingerInputService fingerInputService)
            : base(controlsView, delayedStartLauncher, fingerInputService)
        {
            // The cast throws if the injected view does not implement ICreativeControlsView, so
            // this controller only works with a creative controls view.
            _creativeControlsView = (ICreativeControlsView) controlsView;
            _creativeControlsView.FlyButtonClick += ControlsViewOnFlyButtonClick;
            _creativeControlsView.SneakButtonPress += ControlsViewOnSneakButtonPress;
        }

        public void SetFlyMode(bool flyMode)
        {
            _creativeControlsView.IsFlyMode = flyMode;
        }

        public override IList<IReleasable> Release()
        {
            _creativeControlsView.FlyButtonClick -= ControlsViewOnFlyButtonClick;
            _creativeControlsView.SneakButtonPress -= ControlsViewOnSneakButtonPress;
            return base.Release();
        }

        private void ControlsViewOnFlyButtonClick()
        {
            // The view's flag flips even while the controller is disabled. The new value is read
            // back from the view, but OnFlyModeSet drops the event unless the base controller is
            // enabled.
            SetFlyMode(!_creativeControlsView.IsFlyMode);
            OnFlyModeSet(_creativeControlsView.IsFlyMode);
        }

        private void ControlsViewOnSneakButtonPress(bool state)
        {
            // As with fly mode, the forwarded press is dropped while the base controller is
            // disabled.
            OnFlyDown(state);
        }
    }
}
