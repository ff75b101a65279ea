/*
 * Handles a successful registration by passing the returned login credentials to the service. It
 * also logs them in a form that depends on the credential type. GUEST, FACEBOOK and EMAIL are
 * handled explicitly; any other type is not forwarded and is logged only as a fixed message.
 */
namespace Planet.Model.Network.Protobuf.Event
{
    using Planet.Service.Network;

    using protocol;

    internal class RegisterSucceeded : ProtoEvent
    {
        private readonly pRegisterSucceededEvent _event;

        protected override pMessage.Type EventType
        {
            get
            {
                return pMessage.Type.REGISTER_SUCCEEDED_EVENT;
            }
        }

        public override bool Logging
        {
            get
            {
                return true;
            }
        }

        public RegisterSucceeded(pMessage message)
            : base(message)
        {
            if (message.register_succeeded_event != null)
            {
                _event = message.register_succeeded_event;
            }
        }

        public override void ProcessEvent(IProcessEventService processEventService)
        {
            // All three listed types make the same call with the same credentials; a type outside
            // them matches no case, so the service is not called at all.
            switch (_event.login_credentials.type)
            {
                case pCredentialsType.GUEST:
                    processEventService.ProcessRegisterSucceeded(_event.login_credentials);
                    break;
                case pCredentialsType.FACEBOOK:
                    processEventService.ProcessRegisterSucceeded(_event.login_credentials);
                    break;
                case pCredentialsType.EMAIL:
                    processEventService.ProcessRegisterSucceeded(_event.login_credentials);
                    break;
            }
        }

        public override string ToString()
        {
            switch (_event.login_credentials.type)
            {
                // Guest lines show the id and the device id.
                case pCredentialsType.GUEST:
                    return string.Format(
                        "{0}: pCredentialsType.GUEST [id:{1}, device_id:{2}]",
                        EventType,
                        _event.login_credentials.id,
                        _event.login_credentials.device_id);
                // Facebook lines add fb_id after the id and device id.
                case pCredentialsType.FACEBOOK:
                    return string.Format(
                        "{0}: pCredentialsType.FACEBOOK [id:{1}, device_id:{2}, facebook_id:{3}]",
                        EventType,
                        _event.login_credentials.id,
                        _event.login_credentials.device_id,
                        _event.login_credentials.fb_id);
                // Email lines print the credential type again inside the brackets, followed by the
                // id and the device id.
                case pCredentialsType.EMAIL:
                    return string.Format(
                        "{0}: pCredentialsType.EMAIL [type:{1}, id:{2}, device_id:{3}]",
                        EventType,
                        _event.login_credentials.type,
                        _event.login_credentials.id,
                        _event.login_credentials.device_id);
                // Any other credential type returns this fixed text, without the event type.
                default:
                    return "Unsupported login_credentials.type";
            }
        }
    }
}
