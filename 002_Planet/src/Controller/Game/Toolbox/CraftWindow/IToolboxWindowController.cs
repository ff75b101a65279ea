namespace Planet.Controller.Game.Toolbox.CraftWindow
{
    /// <summary>
    /// Base for the windows opened inside the toolbox (craft, inventory, armor, tile entities).
    /// </summary>
    public interface IToolboxWindowController : IInteractableViewController
    {
    }
}
