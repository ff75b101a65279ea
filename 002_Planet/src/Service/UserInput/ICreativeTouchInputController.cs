/*
 * Adds SetFlyMode to the touch input controller contract.
 */
using Zenjector.Attributes;
using Zenjector.Interface;

namespace Planet.Service.UserInput
{
    [Wrappable]
    public interface ICreativeTouchInputController : ITouchInputController, IReleasable
    {
        void SetFlyMode(bool flyMode);
    }
}
