namespace Planet.View.Shared.Windows.MessageWindow
{
    /// <summary>
    /// Message window of the rate-us flow with its own decorated prefab.
    /// </summary>
    public interface IFancyMessageWindowView : IMessageWindowView
    {
    }
}
