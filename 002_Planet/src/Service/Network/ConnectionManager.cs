/*
 * Tracks the client's connection as a current state object and turns connection service and ping
 * events into reconnect attempts and public events. Each connection service event is passed to the
 * current state, and the state's result decides whether the matching public event is raised; every
 * state receives this manager. GoOnline and GoOffline start and end connections. Reconnect
 * schedules a delayed connect through a one-shot timer, and its attempts are counted until a
 * success resets them. Ping controller events feed the lost-connection handling and a forwarded
 * PingAction event.
 */
using System;
using System.Timers;
using Planet.Controller;
using Planet.Controller.Network;
using Planet.Enums;
using Planet.Model.Network.Protobuf;
using Planet.Scripts.Service.Network.ConnectionStates;
using Planet.Service.Network.ConnectionStates;
using Planet.Tools;

namespace Planet.Service.Network
{
    public class ConnectionManager : IConnectionManager
    {
        /// <summary>
        /// One-shot timer: each Reconnect that is allowed starts a single delayed attempt 1500 ms
        /// later, not a repeating loop.
        /// </summary>
        private readonly Timer _connectLaterTimer = new Timer
                                                    {
                                                        AutoReset = false,
                                                        Interval = ReconnectIntervalInMilliseconds
                                                    };

        private const int ReconnectIntervalInMilliseconds = 1500;
        private readonly IConnectionService   _connectionService;
        private readonly IPingController      _pingController;
        
        
        
        /// <summary>
        /// Upper bound on consecutive timer-driven attempts; CanReconnect compares _reconnectsCount
        /// against it.
        /// </summary>
        private readonly int _maxReconnectAttemptsCount;
        private readonly IThreadController    _threadController;
        
        private readonly BaseConnectionState _connectingState;
        private BaseConnectionState          _currentConnectionState;
        private readonly BaseConnectionState _reconnectingToOtherServerState;
        /// <summary>
        /// Counts timer-driven connect attempts since the last success or since reconnecting was
        /// last given up.
        /// </summary>
        private          int                 _reconnectsCount;

        // INFO: State is used for redefine behaviour on connecting/disconnecting

        public ConnectionManager( int maxReconnectAttemptsCount, IConnectionService    connectionService,
                                  IThreadController    threadController, IPingController pingController )
        {
            _threadController = threadController;
            _pingController = pingController;
            _maxReconnectAttemptsCount = maxReconnectAttemptsCount;
            _connectingState = new ConnectingState( this );
            ReconnectingState = new ReconnectingState( this );
            ConnectedState = new Planet.Scripts.Service.Network.ConnectionStates.ConnectedState( this );
            DisconnectedState = new DisconnectedState( this );
            _reconnectingToOtherServerState = new ReconnectingToOtherServerState( this );
            // The manager starts disconnected, and all states are created once here and reused.
            _currentConnectionState = DisconnectedState;
            _connectionService = connectionService;
            _connectionService.ConnectionSuccessful += ConnectionServiceOnConnectionSuccessful;
            _connectionService.ConnectionFailed += ConnectionServiceOnConnectionFailed;
            _connectionService.Disconnected += ConnectionServiceOnDisconnected;
            _connectionService.ConnectionLost += ConnectionServiceOnConnectionLost;
            _connectionService.UDTDllNotFound += ConnectionServiceOnUDTDllNotFound;
            _connectionService.EventReceived += ConnectionServiceOnEventReceived;
            _connectLaterTimer.Elapsed += ConnectLaterTimerOnElapsed;
            _pingController.ConnectionLost += OnConnectionLost;
            
            _pingController.PingAction += PingControllerOnPingAction;
            IsAutomaticReconnectAllowed = true;
        }

        private void PingControllerOnPingAction(bool isUserActive, long clientTimeMilliseconds) {
            PingAction?.Invoke(isUserActive, clientTimeMilliseconds);
        }

        /// <summary>
        /// Every received event is reported to the ping controller as a sign of life.
        /// </summary>
        private void ConnectionServiceOnEventReceived()
        {
            _pingController.UpdateEventReceivedTime();
        }

        public BaseConnectionState ConnectedState { get; }

        public Couple<string, int> CurrentAddress { get; private set; }

        public BaseConnectionState DisconnectedState { get; }

        /// <summary>
        /// Covers both the first connect and reconnects, but not the reconnecting-to-other-server
        /// state.
        /// </summary>
        public bool IsConnecting =>
                _currentConnectionState is ConnectingState || _currentConnectionState is ReconnectingState;

        public bool IsOnline => _currentConnectionState is Planet.Scripts.Service.Network.ConnectionStates.ConnectedState;

        public BaseConnectionState ReconnectingState { get; }

        public bool IsAutomaticReconnectAllowed { get; set; }

        /// <summary>
        /// Reconnecting is refused once the attempt limit is reached, while the user is idle, or
        /// when automatic reconnects are switched off. With a limit of 3 the timer can fire three
        /// times; a fourth Reconnect call finds _reconnectsCount at 3 and gives up.
        /// </summary>
        private bool CanReconnect
        {
            get
            {
                return _reconnectsCount < _maxReconnectAttemptsCount
                       && !_pingController.IsUserIdle() && IsAutomaticReconnectAllowed;
            }
        }

        public event Action ConnectionLost;
        public event Action ConnectionSuccessful;
        public event Action Disconnected;
        public event Action UDTDllNotFound;
        public event Action<bool, long> PingAction;
        
        public void GoOffline()
        {
            _pingController.Stop();
            _connectionService.Disconnect( true );
            _connectLaterTimer.Stop();
        }

        /// <summary>
        /// Switching to a new address while online only records the target, enters the
        /// reconnecting-to-other-server state and disconnects. Otherwise a connect starts only when
        /// the manager is neither connecting nor online, so calls made while online with the same
        /// address, or during a connect, do nothing.
        /// </summary>
        public void GoOnline( Couple<string, int> serverAddressAndPort )
        {
            if ( CurrentAddress != serverAddressAndPort && IsOnline )
            {
                CurrentAddress = serverAddressAndPort;
                SetState( _reconnectingToOtherServerState );
                _pingController.Stop();
                _connectionService.Disconnect( true );
            }
            else if ( !IsConnecting
                      && !IsOnline )
            {
                SetState( _connectingState );
                _threadController.AddTask( () =>
                                           {
                                               // The address is stored inside the queued task, so
                                               // CurrentAddress changes when the connection task
                                               // runs, not when GoOnline returns.
                                               CurrentAddress = serverAddressAndPort;
                                               _connectionService.Connect( CurrentAddress.First, CurrentAddress.Second );
                                           }, Enums.Thread.Priority.Normal, Enums.Thread.TaskType.Connection, false );
            }
        }

        public void Reconnect()
        {
            SLogger.Log( SLogger.LogComponents.Network,
                         () =>
                         $"Trying to reconnect. CanReconnect: {CanReconnect} (_reconnectsCount: {_reconnectsCount}; _connectionService.IsClientIdle: {_pingController.IsUserIdle()})" );
            // Resetting the counter when giving up lets a later reconnect cycle start from zero.
            if ( CanReconnect )
            {
                _connectLaterTimer.Start();
            }
            else
            {
                _reconnectsCount = 0;
                // Giving up while offline moves to the disconnected state and runs the
                // lost-connection handling, which also raises ConnectionLost.
                if ( !IsOnline )
                {
                    SetState(DisconnectedState);
                    OnConnectionLost();
                }
                else
                {
                    SLogger.LogWarning( SLogger.LogComponents.Network, () => "Warning: code should never reach here!" );
                }
            }
        }

        public void SendAction( ProtoAction protoAction )
        {
            _connectionService.SendAction( protoAction );
            // Only actions marked as human are reported to the ping controller as user activity.
            if(protoAction.IsHumanAction)
            {
                UserActivity();
            }
        }

        /// <summary>
        /// Only swaps the reference; no enter or exit logic runs, so any side effects are up to the
        /// caller.
        /// </summary>
        public void SetState( BaseConnectionState state )
        {
            _currentConnectionState = state;
        }

        public void StartPingController()
        {
            _pingController.StartAndSyncTime();
        }

        public void UserActivity()
        {
            _pingController.UserActivity();
        }

        private void ConnectionServiceOnConnectionFailed()
        {
            SLogger.Log( SLogger.LogComponents.Network,
                         () => $"Calling OnConnectionFailed on {_currentConnectionState} state" );
            // Failure handling is left entirely to the state, and no public event is raised here.
            _currentConnectionState.ProcessConnectionFailed();
        }

        private void ConnectionServiceOnConnectionLost()
        {
            SLogger.Log( SLogger.LogComponents.Network,
                         () => $"Calling OnConnectionLost on {_currentConnectionState} state" );
            var action = _currentConnectionState.ProcessConnectionLost();
            if ( action == ProcessConnectionStateResult.FireEvent )
            {
                OnConnectionLost();
            }
        }

        private void ConnectionServiceOnConnectionSuccessful()
        {
            SLogger.Log( SLogger.LogComponents.Network,
                         () => $"Calling OnConnectionSuccessful on {_currentConnectionState} state" );
            // A success cancels any pending timer attempt and resets the attempt count before the
            // state decides whether to raise ConnectionSuccessful.
            _connectLaterTimer.Stop();
            _reconnectsCount = 0;
            var action = _currentConnectionState.ProcessConnectionSuccessful();
            if ( action == ProcessConnectionStateResult.FireEvent )
            {
                OnConnectionSuccessful();
            }
        }

        private void ConnectionServiceOnDisconnected()
        {
            SLogger.Log( SLogger.LogComponents.Network,
                         () => $"Calling OnDisconnected on {_currentConnectionState} state" );
            var action = _currentConnectionState.ProcessDisconnected();
            if ( action == ProcessConnectionStateResult.FireEvent )
            {
                OnDisconnected();
            }
        }

        private void ConnectionServiceOnUDTDllNotFound()
        {
            // Copies the delegate so that the null check and the queued call use the same
            // delegate; the event itself is raised on the main thread.
            var evnt = UDTDllNotFound;
            if ( evnt != null )
            {
                _threadController.AddTaskToMainThread( evnt.Invoke, true );
            }
        }

        private void ConnectLaterTimerOnElapsed( object sender, ElapsedEventArgs e )
        {
            SLogger.Log( SLogger.LogComponents.Network, () => $"Reconnecting on timer. Attempt: {_reconnectsCount}" );
            // The counter rises before the connect is queued, so the first timer attempt makes it
            // 1, while the log above still shows the value from before the increment.
            _reconnectsCount++;
            _threadController.AddTask( () => { _connectionService.Connect( CurrentAddress.First, CurrentAddress.Second ); },
                                       Enums.Thread.Priority.Normal,
                                       Enums.Thread.TaskType.Connection,
                                       false );
        }

        /// <summary>
        /// Reached from the ping controller, from Reconnect, and when a state returns FireEvent for
        /// a lost connection. Analytics are logged on the main thread; the manager goes offline
        /// unless a connect is in progress, and ConnectionLost is raised on the calling thread.
        /// </summary>
        private void OnConnectionLost()
        {
            _threadController.AddTaskToMainThread( () =>
                                                   {
                                                       if ( _connectionService.CurrentConnectionType != null )
                                                       {
                                                           AnalyticsWrapper.LogEventWithParameters( "ConnectionLost - ping timeout",
                                                                                                    new System.Collections.Generic.Dictionary<string,string> {{ "protocol", _connectionService.CurrentConnectionType } });
                                                       }
                                                   }, false );
            if ( !IsConnecting )
            {
                GoOffline();
            }

            ConnectionLost?.Invoke();
        }

        private void OnConnectionSuccessful()
        {
            ConnectionSuccessful?.Invoke();
        }

        private void OnDisconnected()
        {
            Disconnected?.Invoke();
        }
    }
}
