namespace Planet.Controller.Game.Toolbox.FurnaceWindow
{
    /// <summary>
    /// Furnace window: smeltable sources, fuels and the result slot.
    /// </summary>
    public interface IFurnaceWindowController : ITileEntityWindowController
    {
    }
}
