namespace Planet.Controller.Shared.Windows.ListWindow
{
    /// <summary>
    /// Window that lists items of the given type (players, rented chunks).
    /// </summary>
    public interface IListWindowController<T> : IInteractableViewController
    {
    }
}
