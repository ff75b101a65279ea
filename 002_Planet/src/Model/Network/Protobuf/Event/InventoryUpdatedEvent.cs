/*
 * Wraps the inventory-updated payload of an incoming pMessage and forwards three fields to the
 * event-processing service: slot, item stack and the breaking_happened flag.
 */
using Planet.Service.Network;
using Planet.Tools.Extensions;
using protocol;

namespace Planet.Model.Network.Protobuf.Event
{
    public class InventoryUpdatedEvent : ProtoEvent
    {
        private readonly pInventoryUpdatedEvent _event;

        protected override pMessage.Type EventType => pMessage.Type.INVENTORY_UPDATED_EVENT;

        public InventoryUpdatedEvent(pMessage message) : base(message)
        {
            if (message.inventory_updated_event != null)
                _event = message.inventory_updated_event;
        }

        public override void ProcessEvent(IProcessEventService processEventService)
        {
            // The three fields are unpacked here, so the service never gets the payload object.
            processEventService.ProcessInventoryUpdatedEvent(_event.slot, _event.item_stack, _event.breaking_happened);
        }
    }
}
