/*
 * Dropper window that inherits all behaviour from the dispenser controller, and through it from
 * the chest controller. It differs only in the view type it accepts.
 */
using Planet.Controller.Shared.AdsTools;
using Planet.View;
using Planet.View.Game.Toolbox.DropperWindow;

namespace Planet.Controller.Game.Toolbox.DropperWindow
{
    public class DropperWindowController :
        DispenserWindow.DispenserWindowController,
        IDropperWindowController
    {
        public DropperWindowController(IDropperWindowView view, IViewStack viewStack,
            Entity.IPlayerController playerController, IAdsToolsController adsToolsController)
            : base(view, viewStack, playerController, adsToolsController)
        {
        }
    }
}
