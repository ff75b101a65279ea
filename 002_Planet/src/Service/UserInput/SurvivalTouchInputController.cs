/*
 * Adds no behaviour to the base touch controller. The tutorial controller derives from it, and the
 * survival service casts factory output to its interface.
 */
using Planet.Controller;
using Planet.View.Game.HUD.Controls;

namespace Planet.Service.UserInput
{
    public class SurvivalTouchInputController : TouchInputController, ISurvivalTouchInputController
    {
        public SurvivalTouchInputController(IControlsView controlsView, IDelayedStartLauncher delayedStartLauncher,
            IFingerInputService fingerInputService)
            : base(controlsView, delayedStartLauncher, fingerInputService)
        {
        }
    }
}
