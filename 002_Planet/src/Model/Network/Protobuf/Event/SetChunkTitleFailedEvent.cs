/*
 * Reports that setting a chunk's title failed. The whole event goes to the service, and ToString
 * prints a fixed prefix with the payload's error code instead of the event type.
 */
namespace Planet.Model.Network.Protobuf.Event
{
    using Planet.Service.Network;

    using protocol;

    public class SetChunkTitleFailedEvent : ProtoEvent
    {
        private readonly pSetChunkTitleFailedEvent _event;

        protected override pMessage.Type EventType => pMessage.Type.SET_CHUNK_TITLE_FAILED_EVENT;

        public SetChunkTitleFailedEvent(pMessage message) : base(message)
        {
            // _event stays null without a payload.
            if (message.set_chunk_title_failed_event != null)
            {
                _event = message.set_chunk_title_failed_event;
            }
        }

        public override void ProcessEvent(IProcessEventService processEventService)
        {
            processEventService.ProcessSetChunkTitleFailedEvent(this);
        }

        public override string ToString()
        {
            return "SetChunkTitleFailedEvent. Error code: " + _event.error_code;
        }
    }
}
