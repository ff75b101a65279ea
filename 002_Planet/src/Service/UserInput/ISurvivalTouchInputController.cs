using Zenjector.Attributes;

namespace Planet.Service.UserInput
{
    /// <summary>
    /// Touch controls of a survival game.
    /// </summary>
    [Wrappable]
    public interface ISurvivalTouchInputController : ITouchInputController
    {
    }
}
