/*
 * Wraps the block-entity-updated payload of an incoming pMessage and forwards its entity to the
 * event-processing service.
 */
using Planet.Service.Network;
using protocol;

namespace Planet.Model.Network.Protobuf.Event
{
    public class BlockEntityUpdatedEvent : ProtoEvent
    {
        private readonly pBlockEntityUpdatedEvent _event;

        protected override pMessage.Type EventType => pMessage.Type.BLOCK_ENTITY_UPDATED_EVENT;

        public BlockEntityUpdatedEvent(pMessage message) : base(message)
        {
            // The payload is kept only if the message carries it; otherwise _event stays null.
            if (message.block_entity_updated_event != null)
                _event = message.block_entity_updated_event;
        }

        public override void ProcessEvent(IProcessEventService processEventService)
        {
            processEventService.ProcessBlockEntityUpdatedEvent(_event.entity);
        }
    }
}
