/*
 * Tutorial controller that adds Stop, which halts the joystick and then calls the base Disable to
 * turn input off and close the view. It keeps its own cast reference to the touch view because the
 * base class's view field is private.
 */
using Planet.Controller;
using Planet.View.Game.HUD.Controls;

namespace Planet.Service.UserInput
{
    public class TutorialTouchInputController : SurvivalTouchInputController, ITutorialTouchInputController
    {
        private readonly ITouchControlsView _controlsView;

        public TutorialTouchInputController(IControlsView controlsView, IDelayedStartLauncher delayedStartLauncher,
            IFingerInputService fingerInputService)
            : base(controlsView, delayedStartLauncher, fingerInputService)
        {
            _controlsView = (ITouchControlsView) controlsView;
        }

        public void Stop()
        {
            // The joystick is stopped first, while the view is still open, before Disable closes
            // it.
            _controlsView.Joystick.Stop();
            Disable();
        }
    }
}
