/*
 * Handles events while a first connection attempt is pending. Success moves to the connected state
 * and asks the caller to fire an event, and failure switches to reconnecting and retries.
 * Disconnect and loss are logged as unexpected.
 */
using Planet.Tools;

namespace Planet.Service.Network.ConnectionStates
{
    public class ConnectingState : BaseConnectionState
    {
        public ConnectingState(IConnectionManager connectionManager) : base(connectionManager)
        {
        }

        #region Overrides of BaseConnectionState

        public override ProcessConnectionStateResult ProcessConnectionSuccessful()
        {
            ConnectionManager.SetState(ConnectionManager.ConnectedState);
            return ProcessConnectionStateResult.FireEvent;
        }

        public override void ProcessConnectionFailed()
        {
            // The state is switched before Reconnect is called, so ReconnectingState handles the
            // outcome of the retry.
            ConnectionManager.SetState(ConnectionManager.ReconnectingState);
            ConnectionManager.Reconnect();
        }

        public override ProcessConnectionStateResult ProcessDisconnected()
        {
            SLogger.LogWarning(SLogger.LogComponents.Network, () => string.Format("Warning: trying to call ProcessDisconnected on {0} state", this));
            // Although the event is unexpected here, the manager still moves to the disconnected
            // state.
            ConnectionManager.SetState(ConnectionManager.DisconnectedState);
            return ProcessConnectionStateResult.NoAction;
        }

        public override ProcessConnectionStateResult ProcessConnectionLost()
        {
            SLogger.LogWarning(SLogger.LogComponents.Network, () => string.Format("Warning: trying to call ProcessConnectionLost on {0} state", this));
            return ProcessConnectionStateResult.NoAction;
        }

        #endregion
    }
}
