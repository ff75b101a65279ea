using System;

namespace Planet.Service.Network
{
    /// <summary>
    /// Connection service that connects to an address and port, disconnects, sends protobuf
    /// actions, reports the connection type, and raises events for received events, success,
    /// failure, loss and disconnection.
    /// </summary>
    public interface IConnectionService
    {
        event Action EventReceived;
        event Action ConnectionLost;
        event Action ConnectionSuccessful;
        event Action Disconnected;
        event Action ConnectionFailed;

        bool IsConnected { get; }
        void Connect(string serverAddress, int port);
        /// <summary>
        /// clearTasks defaults to true here, matching INetworkService.Disconnect.
        /// </summary>
        void Disconnect(bool clearTasks = true);

        void SendAction(ProtoAction protoAction);

        string CurrentConnectionType { get; }
        /// <summary>
        /// Same missing-UDT-DLL event that IConnectionManager and INetworkService declare.
        /// </summary>
        event Action UDTDllNotFound;
    }
}
