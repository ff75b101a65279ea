/*
 * Dispenser window that adds nothing to the chest window controller. It takes a dispenser view and
 * passes every dependency to the chest base.
 */
using Planet.Controller.Shared.AdsTools;
using Planet.View;
using Planet.View.Game.Toolbox.DispenserWindow;

namespace Planet.Controller.Game.Toolbox.DispenserWindow
{
    public class DispenserWindowController : ChestWindow.ChestWindowController, IDispenserWindowController
    {
        public DispenserWindowController(IDispenserWindowView view, IViewStack viewStack,
            Entity.IPlayerController playerController, IAdsToolsController adsToolsController)
            : base(view, viewStack, playerController, adsToolsController)
        {
        }
    }
}
