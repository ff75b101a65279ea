/*
 * Reports that moving an inventory item failed. The whole event object goes to the service rather
 * than unpacked fields. Logging is on, so the error code is shown through ToString.
 */
namespace Planet.Model.Network.Protobuf.Event
{
    using Planet.Service.Network;

    using protocol;

    public class MoveInventoryItemFailedEvent : ProtoEvent
    {
        private readonly pMoveInventoryItemFailedEvent _event;

        protected override pMessage.Type EventType
        {
            get
            {
                return pMessage.Type.MOVE_INVENTORY_ITEM_FAILED_EVENT;
            }
        }

        public override bool Logging
        {
            get
            {
                return true;
            }
        }

        public MoveInventoryItemFailedEvent(pMessage message) : base(message)
        {
            // The payload is kept only when present, and ToString reads error_code from it.
            if (message.move_inventory_item_failed_event != null)
            {
                _event = message.move_inventory_item_failed_event;
            }
        }

        public override void ProcessEvent(IProcessEventService processEventService)
        {
            processEventService.ProcessMoveInventoryItemFailedEvent(this);
        }

        public override string ToString()
        {
            // For example, error code 3 logs as "MOVE_INVENTORY_ITEM_FAILED_EVENT:
            // [error_code:3]".
            return string.Format("{0}: [error_code:{1}]", EventType, _event.error_code);
        }
    }
}
