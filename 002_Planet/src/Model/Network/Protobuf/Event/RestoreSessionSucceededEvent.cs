/*
 * Completes a session restore by giving the service the user account, whether the user is on a
 * map, and the session secret. The log line shows only the user id and the on-map flag, so the
 * secret is not written to the log.
 */
namespace Planet.Model.Network.Protobuf.Event
{
    using Planet.Service.Network;

    using protocol;

    internal class RestoreSessionSucceededEvent : ProtoEvent
    {
        private readonly pRestoreUserSessionSucceededEvent _event;

        protected override pMessage.Type EventType
        {
            get
            {
                return pMessage.Type.RESTORE_USER_SESSION_SUCCEEDED_EVENT;
            }
        }

        public override bool Logging
        {
            get
            {
                return true;
            }
        }

        public RestoreSessionSucceededEvent(pMessage message)
            : base(message)
        {
            // _event stays null when the payload is absent.
            if (message.restore_user_session_succeeded_event != null)
            {
                _event = message.restore_user_session_succeeded_event;
            }
        }

        public override void ProcessEvent(IProcessEventService processEventService)
        {
            processEventService.ProcessRestoreSessionSucceededEvent(_event.user_account, _event.is_on_map, _event.session_secret);
        }

        public override string ToString()
        {
            return string.Format("{0}: [user_id:{1}, is_on_map:{2}]", EventType, _event.user_account.user.id, _event.is_on_map);
        }
    }
}
