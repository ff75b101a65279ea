namespace Planet.Controller.Game.Toolbox.ChestWindow
{
    /// <summary>
    /// Chest window: the chest's slots beside the player's inventory.
    /// </summary>
    public interface IChestWindowController : ITileEntityWindowController
    {
    }
}
