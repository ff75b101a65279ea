/*
 * Tells the service the session was ended remotely and passes the payload's reason; the same
 * reason appears in the log.
 */
namespace Planet.Model.Network.Protobuf.Event
{
    using Planet.Service.Network;

    using protocol;

    internal class RemoteLogoutEvent : ProtoEvent
    {
        private readonly pRemoteLogoutEvent _event;

        protected override pMessage.Type EventType
        {
            get
            {
                return pMessage.Type.REMOTE_LOGOUT_EVENT;
            }
        }

        public override bool Logging
        {
            get
            {
                return true;
            }
        }

        public RemoteLogoutEvent(pMessage message) : base(message)
        {
            // _event stays null without a payload.
            if (message.remote_logout_event != null)
            {
                _event = message.remote_logout_event;
            }
        }

        public override void ProcessEvent(IProcessEventService processEventService)
        {
            processEventService.ProcessRemoteLogoutEvent(_event.reason);
        }

        public override string ToString()
        {
            // Unlike most events here, the reason is not wrapped in brackets, e.g.
            // "REMOTE_LOGOUT_EVENT: reason:X".
            return string.Format("{0}: reason:{1}", EventType, _event.reason);
        }
    }
}
