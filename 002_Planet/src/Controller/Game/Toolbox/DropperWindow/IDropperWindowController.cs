using Planet.Controller.Game.Toolbox.DispenserWindow;

namespace Planet.Controller.Game.Toolbox.DropperWindow
{
    /// <summary>
    /// Dropper window; works as a dispenser window.
    /// </summary>
    public interface IDropperWindowController : IDispenserWindowController
    {
    }
}
