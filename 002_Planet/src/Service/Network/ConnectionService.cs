/*
 * Connects to a server by picking a transport that alternates between UDT and TCP on successive
 * Connect calls, asking the factory for a network service of that type and listening only for the
 * attempt's outcome. On success that service becomes the current one. Its attempt handlers are
 * swapped for data, loss and disconnect handlers, and this class re-raises its own events.
 * Failures and losses are handled as main-thread tasks, and a failed service is unhooked and has
 * its socket closed before ConnectionFailed is raised. Sends go to the current service. Disconnect
 * is queued on the thread controller, and the Disconnected report releases the service to the
 * factory and clears it.
 */
using System;
using System.Collections.Generic;
using Planet.Controller;
using Planet.Enums;
using Planet.Model.Network.Protobuf.Event;
using Planet.Tools;
using Thread = Planet.Enums.Thread;

namespace Planet.Service.Network
{
    public class ConnectionService : IConnectionService
    {
        private readonly INetworkServiceFactory _networkServiceFactory;
        private readonly IThreadController _threadController;

        /// <summary>
        /// Order in which transports are tried; each Connect takes the next entry, wrapping around.
        /// </summary>
        private readonly List<ConnectionType> _connectionTypesList = new List<ConnectionType>
        {
            ConnectionType.Udt, ConnectionType.Tcp
        };

        /// <summary>
        /// Index of the next transport to try; GetWorkingConnectionType advances it and wraps it to
        /// 0.
        /// </summary>
        private int _connectionTypeIndex;
        private ConnectionType _currentConnectionType;
        /// <summary>
        /// Address of the latest Connect call; it is only used in the success log lines.
        /// </summary>
        private Couple<string, int> _lastAddress;
        /// <summary>
        /// Set only when a connection succeeds, and cleared again when the service reports
        /// Disconnected.
        /// </summary>
        private INetworkService _networkService;

        public ConnectionService(INetworkServiceFactory networkServiceFactory, 
            IThreadController threadController)
        {
            _networkServiceFactory = networkServiceFactory;
            _threadController = threadController;
        }

        public event Action ConnectionFailed;
        public event Action EventReceived;
        public event Action ConnectionLost;
        public event Action ConnectionSuccessful;
        public event Action Disconnected;
        public event Action UDTDllNotFound;

        public bool IsConnected
        {
            // False before any connection has succeeded and after a Disconnected report has
            // cleared the service.
            get { return _networkService != null && _networkService.IsConnected; }
        }

        /// <summary>
        /// Each call creates a fresh service and does not check IsConnected; the previous service
        /// stays current until the new one reports success.
        /// </summary>
        public void Connect(string serverAddress, int port)
        {
            _currentConnectionType = GetWorkingConnectionType();
            _lastAddress = new Couple<string, int>(serverAddress, port);
            var networkService = _networkServiceFactory.CreateNetworkService(_currentConnectionType);
            networkService.ConnectionSuccessful += NetworkServiceOnConnectionSuccessful;
            networkService.ConnectionFailed += NetworkServiceOnConnectionFailed;
            networkService.UDTDllNotFound += NetworkServiceOnUDTDllNotFound;
            // The result arrives only through the three handlers subscribed above.
            networkService.Connect(serverAddress, port);
        }

        /// <summary>
        /// clearTasks is passed to the service's Disconnect; in NetworkService, true clears every
        /// queued task type except Ping.
        /// </summary>
        public void Disconnect(bool clearTasks = true)
        {
            SLogger.LogToReport(SLogger.LogComponents.Network, $"ConnectionService.Disconnect: [clearTasks: {clearTasks} IsConnected: {IsConnected}]");
            // We need to disconnect always on process thread
            _threadController.AddTask(() => { _networkService?.Disconnect(clearTasks); }, Thread.Priority.Normal, Thread.TaskType.Connection, true);
        }

        /// <summary>
        /// Without a current service the action is logged as an error and dropped, and debug builds
        /// also throw.
        /// </summary>
        public void SendAction(ProtoAction protoAction)
        {
            if (DeviceInfo.IsDebugBuild 
                && !(protoAction.Logging))
            {
                SLogger.Log(SLogger.LogComponents.Actions,() => "send action: " + protoAction);
            }
            
            if (_networkService == null)
            {
                SLogger.LogError(SLogger.LogComponents.Network,$"Trying to send {protoAction} without Network Service available", true);
                if (DeviceInfo.IsDebugBuild)
                {
                    throw new Exception("_networkService == null");
                }
            }
            else
            { 
                _networkService.SendAction(protoAction);
            }
        }

        public string CurrentConnectionType
        {
            // Null when no service is current; otherwise the service's ToString, the same text
            // sent as the analytics "protocol".
            get { return _networkService?.ToString(); }
        }

        private void NetworkServiceOnConnectionFailed(INetworkService networkService)
        {
          // Failure handling is moved to the main thread as a Connection task rather than run on
          // the caller's thread.
          _threadController.AddTaskToMainThread(() => ProcessConnectionError(networkService),false,Thread.TaskType.Connection);
        }

        private void NetworkServiceOnConnectionLost()
        {
            SLogger.LogToReport(SLogger.LogComponents.Network, "ConnectionService.OnConnectionLost");
            _threadController.AddTaskToMainThread(() =>
                {
                    // The service may already be gone by the time this task runs, so the analytics
                    // event is skipped but ConnectionLost is still raised.
                    if (_networkService != null)
                    {
                        var logEventTitle = "ConnectionLost - IO Error";
                        var analyticParameter = new Dictionary<string, string>();
                        analyticParameter.Add("protocol",_networkService.ToString());
                        AnalyticsWrapper.LogEventWithParameters(logEventTitle,analyticParameter);
                    }
                    ConnectionLost?.Invoke();
                },
                false,Thread.TaskType.Connection);
        }

        /// <summary>
        /// Runs on whichever thread the service raises success on; unlike failure and loss it is
        /// not moved to the main thread.
        /// </summary>
        private void NetworkServiceOnConnectionSuccessful(INetworkService networkService)
        {
            SLogger.Log(SLogger.LogComponents.Network, () => string.Format("Connection successful to {0} using {1}", _lastAddress, networkService));
            SLogger.LogToReport(SLogger.LogComponents.Network, $"Connection successful to {_lastAddress} using {networkService}");
            var logEventTitle = "ConnectionSuccessful";
            var parameters = new Dictionary<string, string>();
            parameters.Add("protocol",networkService.ToString());
            AnalyticsWrapper.LogEventWithParameters(logEventTitle,parameters);
            
            // The old service is only unhooked, not released: it shares the single reader and writer
            // that this one has just started, and releasing it would stop them.
            if (_networkService != null && _networkService != networkService)
            {
                _networkService.EventReceived -= NetworkServiceOnEventReceived;
                _networkService.ConnectionLost -= NetworkServiceOnConnectionLost;
                _networkService.Disconnected -= NetworkServiceOnDisconnected;
            }
            _networkService = networkService;
            // Attempt handlers are dropped so any later success or failure report from this
            // service no longer reaches them.
            networkService.ConnectionSuccessful -= NetworkServiceOnConnectionSuccessful;
            networkService.ConnectionFailed -= NetworkServiceOnConnectionFailed;
            networkService.UDTDllNotFound -= NetworkServiceOnUDTDllNotFound;
            networkService.EventReceived += NetworkServiceOnEventReceived;
            networkService.ConnectionLost += NetworkServiceOnConnectionLost;
            networkService.Disconnected += NetworkServiceOnDisconnected;

            OnConnectionSuccessful();
        }

        /// <summary>
        /// Releases the current service through the factory and clears it; Disconnected is raised
        /// even when no service was current.
        /// </summary>
        private void NetworkServiceOnDisconnected()
        {
            if (_networkService != null)
            {
                _networkServiceFactory.Release(_networkService);
            }
            _networkService = null;
            OnDisconnected();
        }

        /// <summary>
        /// The event itself is not forwarded; subscribers only learn that some event arrived.
        /// </summary>
        private void NetworkServiceOnEventReceived(ProtoEvent protoEvent)
        {
            EventReceived?.Invoke();
        }

        private void NetworkServiceOnUDTDllNotFound()
        {
            UDTDllNotFound?.Invoke();
        }

        protected virtual void OnConnectionFailed()
        {
            ConnectionFailed?.Invoke();
        }

        /// <summary>
        /// Example: index 0 returns Udt and leaves 1, the next call returns Tcp and leaves 2, and
        /// the call after that resets to 0 and returns Udt again.
        /// </summary>
        private ConnectionType GetWorkingConnectionType()
        {
            if (_connectionTypeIndex >= _connectionTypesList.Count)
                _connectionTypeIndex = 0;

            return _connectionTypesList[_connectionTypeIndex++];
        }

        private void OnConnectionSuccessful()
        {
            ConnectionSuccessful?.Invoke();
        }

        private void OnDisconnected()
        {
            Disconnected?.Invoke();
        }

        /// <summary>
        /// Runs on the main thread. It unhooks the failed service's attempt handlers and closes its
        /// socket. A close exception is logged, and ConnectionFailed is raised in the finally block
        /// whether or not the close succeeded.
        /// </summary>
        private void ProcessConnectionError(INetworkService networkService)
        {
            networkService.ConnectionSuccessful -= NetworkServiceOnConnectionSuccessful;
            networkService.ConnectionFailed -= NetworkServiceOnConnectionFailed;
            networkService.UDTDllNotFound -= NetworkServiceOnUDTDllNotFound;
            try
            {
                networkService.CloseSocket();
            }
            catch (Exception e)
            {
                SLogger.LogException(SLogger.LogComponents.Network, e);
            }
            finally
            {
                OnConnectionFailed();
            }
        }
    }
}
