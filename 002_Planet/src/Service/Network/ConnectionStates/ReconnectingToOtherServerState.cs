/*
 * Handles a change of server, where the only expected event is the old connection closing. A
 * disconnect calls GoOnline with the manager's CurrentAddress and reports no action. Success,
 * failure and connection loss are logged as unexpected and otherwise ignored, and no handler
 * changes the state.
 */
using Planet.Model.Network;
using Planet.Tools;

namespace Planet.Service.Network.ConnectionStates
{
	public class ReconnectingToOtherServerState: BaseConnectionState
	{
		public ReconnectingToOtherServerState(IConnectionManager connectionManager): base(connectionManager)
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
		    // The address is read at the moment of disconnect, so it has to be set before the
		    // disconnect arrives.
		    ConnectionManager.GoOnline(ConnectionManager.CurrentAddress);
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
