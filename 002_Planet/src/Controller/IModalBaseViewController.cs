namespace Planet.Controller
{
    /// <summary>
    /// Controller of a modal window, kept on the modal view stack while shown.
    /// </summary>
    public interface IModalBaseViewController : IInteractableViewController
    {
    }
}
