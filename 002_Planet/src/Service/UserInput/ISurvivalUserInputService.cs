using Zenjector.Attributes;

namespace Planet.Service.UserInput
{
    /// <summary>
    /// User input of a survival game, read from the survival touch controls.
    /// </summary>
    [Wrappable]
    public interface ISurvivalUserInputService : IUserInputService
    {
    }
}
