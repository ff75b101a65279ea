/*
 * Factory that creates an INetworkService for a given ConnectionType and creates ping controllers.
 */
using Planet.Controller.Network;
using Planet.Enums;
using Zenjector.Interface;

namespace Planet.Service.Network
{
	public interface INetworkServiceFactory : IFactory
	{
		INetworkService CreateNetworkService(ConnectionType connectionType);
		IPingController CreatePingController();
	}
}	
