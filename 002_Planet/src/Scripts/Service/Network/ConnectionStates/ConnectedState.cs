/*
 * Handles connection events while already connected. Success and failure events only log a
 * warning. A disconnect moves the manager to its disconnected state, and a lost connection moves
 * it to reconnecting and then takes it offline. Every result-returning handler reports NoAction.
 */
namespace Planet.Scripts.Service.Network.ConnectionStates
{
    using Planet.Service.Network;
	using Planet.Service.Network.ConnectionStates;
	using Planet.Tools;

	public class ConnectedState : BaseConnectionState
	{
		public ConnectedState(IConnectionManager connectionManager) : base(connectionManager)
		{
		}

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
			ConnectionManager.SetState(ConnectionManager.DisconnectedState);

			return ProcessConnectionStateResult.NoAction;
		}

		public override ProcessConnectionStateResult ProcessConnectionLost()
		{
			// The state is switched before GoOffline runs, so anything GoOffline reads from the
			// current state already sees ReconnectingState.
			ConnectionManager.SetState(ConnectionManager.ReconnectingState);
			ConnectionManager.GoOffline();

			return ProcessConnectionStateResult.NoAction;
		}
	}
}
