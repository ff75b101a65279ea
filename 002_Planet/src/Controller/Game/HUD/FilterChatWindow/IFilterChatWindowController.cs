namespace Planet.Controller.Game.HUD.FilterChatWindow
{
    /// <summary>
    /// Window choosing the chat languages shown; accepting stores the languages left out.
    /// </summary>
    public interface IFilterChatWindowController : IInteractableViewController
    {
    }
}
