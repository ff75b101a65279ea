namespace Planet.Controller.Game.Toolbox.BrewingWindow
{
    /// <summary>
    /// Brewing stand window.
    /// </summary>
    public interface IBrewingWindowController : ITileEntityWindowController
    {
    }
}
