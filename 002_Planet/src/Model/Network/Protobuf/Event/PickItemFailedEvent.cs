/*
 * Reports a failed item pick-up by passing the whole event to the service's
 * ProcessItemPickUpFailedEvent; its log text shows the entity id and error code.
 */
namespace Planet.Model.Network.Protobuf.Event
{
    using Planet.Service.Network;

    using protocol;

    public class PickItemFailedEvent : ProtoEvent
    {
        private readonly pPickItemFailedEvent _event;

        protected override pMessage.Type EventType
        {
            get
            {
                return pMessage.Type.PICK_ITEM_FAILED_EVENT;
            }
        }

        public PickItemFailedEvent(pMessage message) : base(message)
        {
            // _event stays null when the message carries no payload.
            if (message.pick_item_failed_event != null)
            {
                _event = message.pick_item_failed_event;
            }
        }

        public override void ProcessEvent(IProcessEventService processEventService)
        {
            processEventService.ProcessItemPickUpFailedEvent(this);
        }

        public override string ToString()
        {
            // There is no colon after the event type, e.g. "PICK_ITEM_FAILED_EVENT [id: 7, error:
            // 2]".
            return string.Format("{0} [id: {1}, error: {2}]", EventType, _event.entity_id, _event.error_code);
        }
    }
}
