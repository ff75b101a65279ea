namespace Planet.View.Shared.Windows.MultipleInputWindow
{
    /// <summary>
    /// Window that asks the player who rated the game low for an email and a message.
    /// </summary>
    public interface IBadReviewInputWindowView : IMultipleInputWindowView
    {
    }
}
