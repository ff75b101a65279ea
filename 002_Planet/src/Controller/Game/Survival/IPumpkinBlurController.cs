namespace Planet.Controller.Game.Survival
{
    /// <summary>
    /// Blur drawn over the screen while the player wears a pumpkin on the head.
    /// </summary>
    public interface IPumpkinBlurController : IViewController
    {
    }
}
