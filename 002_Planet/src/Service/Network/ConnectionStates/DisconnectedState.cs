/*
 * Treats every connection event as unexpected. Each handler logs a warning naming this state,
 * changes nothing, and asks for no action where a result is returned. No handler here moves the
 * manager out of this state, so any transition has to come from a later SetState call made
 * elsewhere.
 */
using Planet.Tools;

namespace Planet.Service.Network.ConnectionStates
{
    public class DisconnectedState : BaseConnectionState
    {
        public DisconnectedState(IConnectionManager connectionManager) : base(connectionManager)
        {
        }

        #region Overrides of BaseConnectionState

        public override ProcessConnectionStateResult ProcessConnectionSuccessful()
        {
            SLogger.LogWarning(SLogger.LogComponents.Network, () => string.Format("Warning: trying to call ProcessConnectionSuccessful on {0} state", this));
            return ProcessConnectionStateResult.NoAction;
        }

        public override void ProcessConnectionFailed()
        {
            SLogger.LogWarning(SLogger.LogComponents.Network, () => string.Format("Warning: trying to call ProcessConnectionFailed on {0} state", this));
        }

        public override ProcessConnectionStateResult ProcessDisconnected()
        {
            SLogger.LogWarning(SLogger.LogComponents.Network, () => string.Format("Warning: trying to call ProcessDisconnected on {0} state", this));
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
