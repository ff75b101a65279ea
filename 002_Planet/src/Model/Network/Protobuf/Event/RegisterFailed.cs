/*
 * Reports a failed registration. The service receives the whole event, Logging is on, and ToString
 * prints the error code from the payload.
 */
namespace Planet.Model.Network.Protobuf.Event
{
    using Planet.Service.Network;

    using protocol;

    public class RegisterFailed : ProtoEvent
    {
        private readonly pRegisterFailedEvent _event;

        protected override pMessage.Type EventType
        {
            get
            {
                return pMessage.Type.REGISTER_FAILED_EVENT;
            }
        }

        public override bool Logging
        {
            get
            {
                return true;
            }
        }

        public RegisterFailed(pMessage message)
            : base(message)
        {
            // _event stays null when the payload is absent.
            if (message.register_failed_event != null)
            {
                _event = message.register_failed_event;
            }
        }

        public override void ProcessEvent(IProcessEventService processEventService)
        {
            processEventService.ProcessRegisterFailed(this);
        }

        public override string ToString()
        {
            return string.Format("{0}: [error_code:{1}]", EventType, _event.error_code);
        }
    }
}
