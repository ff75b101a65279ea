/*
 * Keeps retrying until a connection succeeds. Failures and disconnections both call Reconnect
 * without changing state, while success moves to the connected state and asks the caller to fire
 * an event. A lost connection is not expected here and is only logged.
 */
using Planet.Tools;

namespace Planet.Service.Network.ConnectionStates
{
    public class ReconnectingState : BaseConnectionState
    {
        public ReconnectingState(IConnectionManager connectionManager) : base(connectionManager)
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
            ConnectionManager.Reconnect();
        }

        public override ProcessConnectionStateResult ProcessDisconnected()
        {
            // Returning NoAction keeps a disconnect during retries from being reported upward.
            ConnectionManager.Reconnect();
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
