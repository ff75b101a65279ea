/*
 * Hands out the sky and weather controllers by resolving each interface from the Zenject container
 * given at construction. The concrete type and lifetime follow the container's bindings, and each
 * Create method is a single Resolve call with no caching of its own.
 */
using Planet.Controller.Environment;
using Planet.Tools;
using Zenject;

namespace Planet.Model.Environment
{
    public class EnvironmentControllersFactory : IEnvironmentControllersFactory
    {
        private readonly DiContainer _kernel;

        public EnvironmentControllersFactory(DiContainer kernel)
        {
            _kernel = kernel;
        }

        public ICloudsController CreateCloudsController()
        {
            return _kernel.Resolve<ICloudsController>();
        }

        public IMoonController CreateMoonController()
        {
            return _kernel.Resolve<IMoonController>();
        }

        public ISkyCameraController CreateSkyCameraController()
        {
            return _kernel.Resolve<ISkyCameraController>();
        }

        public IStarsController CreateStarsController()
        {
            return _kernel.Resolve<IStarsController>();
        }

        public ISunController CreateSunController()
        {
            return _kernel.Resolve<ISunController>();
        }

        public IWeatherController CreateWeatherController()
        {
            return _kernel.Resolve<IWeatherController>();
        }
    }
}
