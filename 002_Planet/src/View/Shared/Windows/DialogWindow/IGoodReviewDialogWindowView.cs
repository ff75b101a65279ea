namespace Planet.View.Shared.Windows.DialogWindow
{
    /// <summary>
    /// Dialog that invites the player who rated the game high to rate it in the store.
    /// </summary>
    public interface IGoodReviewDialogWindowView : IDialogWindowView
    {
    }
}
