/*
 * Builds network services and ping controllers by resolving them from the DI container.
 */
using Planet.Controller.Network;
using Planet.Enums;
using Zenjector;
using Zenject;

namespace Planet.Service.Network
{
    public class NetworkServiceFactory : Factory, INetworkServiceFactory
    {
	    private readonly DiContainer _container;

		public NetworkServiceFactory(DiContainer container) : base(container)
		{
			_container = container;
		}

	    public INetworkService CreateNetworkService(ConnectionType connectionType)
	    {
		    // The enum name is the binding ID; for example, ConnectionType.Tcp resolves the
		    // INetworkService bound with ID "Tcp".
		    return _container.ResolveId<INetworkService>(connectionType.ToString());
	    }

		public IPingController CreatePingController()
		{
			return _container.Resolve<IPingController>();
		}
	}
}
