/*
 * Base for connection states. Each subclass handles four connection events and may switch the
 * manager to another state; three of the handlers return whether the caller should fire an event.
 */
using Planet.Tools;

namespace Planet.Service.Network.ConnectionStates
{
    public abstract class BaseConnectionState
    {
        protected IConnectionManager ConnectionManager;

        protected BaseConnectionState(IConnectionManager connectionManager)
        {
            ConnectionManager = connectionManager;
        }

        public abstract ProcessConnectionStateResult ProcessConnectionSuccessful();
        public abstract void ProcessConnectionFailed();
        public abstract ProcessConnectionStateResult ProcessDisconnected();

        public abstract ProcessConnectionStateResult ProcessConnectionLost();
    }
}
