/*
 * Declares a factory whose only method creates an IKeyboardInputService.
 */
namespace Planet.Service.UserInput
{
    public interface IInputServiceFactory
    {
        IKeyboardInputService CreateKeyboardInputService();
    }
}
