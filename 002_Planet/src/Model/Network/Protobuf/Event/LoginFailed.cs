/*
 * Wraps the login-failed payload of an incoming pMessage and hands the event object itself to the
 * event-processing service.
 */
using Planet.Service.Network;
using protocol;

namespace Planet.Model.Network.Protobuf.Event
{
    public class LoginFailed : ProtoEvent
    {
        private readonly pLoginFailedEvent _event;

        protected override pMessage.Type EventType => pMessage.Type.LOGIN_FAILED_EVENT;
        public override bool Logging => true;

        public LoginFailed(pMessage message) : base(message)
        {
            // _event is assigned only when the payload exists.
            if (message.login_failed_event != null)
                _event = message.login_failed_event;
        }

        public override void ProcessEvent(IProcessEventService processEventService)
        {
            // The service gets this wrapper, not the unpacked error code.
            processEventService.ProcessLoginFailed(this);            
        }

        public override string ToString()
        {
            // The text form carries only the error code.
            return $"{EventType}: [error_code:{_event.error_code}]";
        }
    }
}
