using Planet.View.Game.Toolbox.DispenserWindow;

namespace Planet.View.Game.Toolbox.DropperWindow
{
    /// <summary>
    /// Dropper window: the dispenser window under another name.
    /// </summary>
    public interface IDropperWindowView : IDispenserWindowView
    {
    }
}
