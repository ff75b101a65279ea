namespace Planet.View.Game.Toolbox
{
    /// <summary>
    /// Container of the toolbox windows on the game screen.
    /// </summary>
    public interface IToolboxView : IView
    {
    }
}
