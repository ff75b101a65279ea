namespace Planet.View.Game.Survival
{
    /// <summary>
    /// Overlay that covers the screen while a pumpkin is worn on the head.
    /// </summary>
    public interface IPumpkinBlurView : IView
    {
    }
}
