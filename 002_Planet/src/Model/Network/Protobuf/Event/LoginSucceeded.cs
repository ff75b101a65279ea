/*
 * Wraps the login-succeeded payload of an incoming pMessage and passes the whole payload to the
 * event-processing service.
 */
using Planet.Service.Network;
using protocol;

namespace Planet.Model.Network.Protobuf.Event
{
    internal class LoginSucceeded : ProtoEvent
    {
        private readonly pLoginSucceededEvent _event;

        protected override pMessage.Type EventType => pMessage.Type.LOGIN_SUCCEEDED_EVENT;
        public override bool Logging => true;

        public LoginSucceeded(pMessage message) : base(message)
        {
            // The payload is kept only if present.
            if (message.login_succeeded_event != null)
                _event = message.login_succeeded_event;
        }

        public override void ProcessEvent(IProcessEventService processEventService)
        {
            // The full payload object goes to the service unchanged.
            processEventService.ProcessLoginSucceeded(_event);
        }
    }
}
