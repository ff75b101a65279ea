/*
 * Resolves a keyboard input service from the Zenject container on each call. Whether callers get a
 * shared or new instance depends on the container's binding.
 */
using Zenject;

namespace Planet.Service.UserInput
{
    internal class InputServiceFactory : IInputServiceFactory
    {
        private readonly DiContainer _kernel;

        public InputServiceFactory(DiContainer kernel)
        {
            _kernel = kernel;
        }

        public IKeyboardInputService CreateKeyboardInputService()
        {
            return _kernel.Resolve<IKeyboardInputService>();
        }
    }
}
