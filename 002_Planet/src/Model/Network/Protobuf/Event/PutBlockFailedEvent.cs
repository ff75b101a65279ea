/*
 * Reports a rejected block placement. The whole event goes to the service, and the log line shows
 * the payload's error code.
 */
namespace Planet.Model.Network.Protobuf.Event
{
    using Planet.Service.Network;

    using protocol;

    public class PutBlockFailedEvent : ProtoEvent
    {
        private readonly pPutBlockFailedEvent _event;

        protected override pMessage.Type EventType
        {
            get
            {
                return pMessage.Type.PUT_BLOCK_FAILED_EVENT;
            }
        }

        public override bool Logging
        {
            get
            {
                return true;
            }
        }

        public PutBlockFailedEvent(pMessage message) : base(message)
        {
            // _event stays null when the payload is absent.
            if (message.put_block_failed_event != null)
            {
                _event = message.put_block_failed_event;
            }
        }

        public override void ProcessEvent(IProcessEventService processEventService)
        {
            processEventService.ProcessPutBlockFailedEvent(this);
        }

        public override string ToString()
        {
            // For example, error code 4 logs as "PUT_BLOCK_FAILED_EVENT: [error_code:4]".
            return string.Format("{0}: [error_code:{1}]", EventType, _event.error_code);
        }
    }
}
