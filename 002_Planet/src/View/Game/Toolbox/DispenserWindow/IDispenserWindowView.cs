using Planet.View.Game.Toolbox.ChestWindow;

namespace Planet.View.Game.Toolbox.DispenserWindow
{
    /// <summary>
    /// Dispenser window: a nine-slot chest window.
    /// </summary>
    public interface IDispenserWindowView : IChestWindowView
    {
    }
}
