/*
 * Reports that restoring a user session failed. The service receives the whole event, and with
 * Logging on, the log shows the error code. The class name leaves out "User", which the message
 * type RESTORE_USER_SESSION_FAILED_EVENT includes.
 */
namespace Planet.Model.Network.Protobuf.Event
{
    using Planet.Service.Network;

    using protocol;

    public class RestoreSessionFailedEvent : ProtoEvent
    {
        private readonly pRestoreUserSessionFailedEvent _event;

        protected override pMessage.Type EventType
        {
            get
            {
                return pMessage.Type.RESTORE_USER_SESSION_FAILED_EVENT;
            }
        }

        public override bool Logging
        {
            get
            {
                return true;
            }
        }

        public RestoreSessionFailedEvent(pMessage message)
            : base(message)
        {
            // _event stays null when the payload is absent.
            if (message.restore_user_session_failed_event != null)
            {
                _event = message.restore_user_session_failed_event;
            }
        }

        public override void ProcessEvent(IProcessEventService processEventService)
        {
            processEventService.ProcessRestoreSessionFailedEvent(this);
        }

        public override string ToString()
        {
            return string.Format("{0}: [error_code:{1}]", EventType, _event.error_code);
        }
    }
}
