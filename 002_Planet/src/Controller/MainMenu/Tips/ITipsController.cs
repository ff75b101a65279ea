namespace Planet.Controller.MainMenu.Tips
{
    /// <summary>
    /// Tips slider of the main menu; each opening moves one tip on.
    /// </summary>
    public interface ITipsController : IInteractableViewController
    {
    }
}
