/*
 * Combines the survival and base touch controller contracts and adds Stop.
 */
using Zenjector.Attributes;
using Zenjector.Interface;

namespace Planet.Service.UserInput
{
    [Wrappable]
    public interface ITutorialTouchInputController : ISurvivalTouchInputController, ITouchInputController, IReleasable
    {
        void Stop();
    }
}
