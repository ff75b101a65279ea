using Zenjector.Attributes;

namespace Planet.Service.UserInput
{
    /// <summary>
    /// User input of a creative game, read from the creative touch controls with fly mode.
    /// </summary>
    [Wrappable]
    public interface ICreativeUserInputService : IUserInputService
    {
    }
}
