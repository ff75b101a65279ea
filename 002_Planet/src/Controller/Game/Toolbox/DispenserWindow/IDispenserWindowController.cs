using Planet.Controller.Game.Toolbox.ChestWindow;

namespace Planet.Controller.Game.Toolbox.DispenserWindow
{
    /// <summary>
    /// Dispenser window; works as a chest window.
    /// </summary>
    public interface IDispenserWindowController : IChestWindowController
    {
    }
}
