/*
 * Combines the survival and base user input contracts and adds Stop.
 */
using Zenjector.Attributes;
using Zenjector.Interface;

namespace Planet.Service.UserInput
{
    [Wrappable]
    public interface ITutorialUserInputService : ISurvivalUserInputService, IUserInputService, IReleasable
    {
        void Stop();
    }
}
