using System;
using Planet.Model.Network.Protobuf.Event;
using Zenjector.Interface;

namespace Planet.Service.Network
{
	/// <summary>
	/// Socket-level network service: connect to a host and port, disconnect, close the socket, send
	/// actions, and expose the connection state and an int socket handle. Success and failure
	/// events pass the service itself, so a single handler can tell which of several services
	/// fired.
	/// </summary>
	public interface INetworkService : IReleasable
	{
		event Action<ProtoEvent> EventReceived;
		event Action<INetworkService> ConnectionSuccessful;
		event Action<INetworkService> ConnectionFailed;
		event Action ConnectionLost;
		event Action Disconnected;
		event Action UDTDllNotFound;
		
		bool IsConnected { get; }
		int SocketHandle { get; }

		void CloseSocket();
		void Connect(string host, int port);
		/// <summary>
		/// clearTasks defaults to true, the same as in IConnectionService.
		/// </summary>
		void Disconnect(bool clearTasks = true);
		void SendAction(ProtoAction protoAction);
	}
}
