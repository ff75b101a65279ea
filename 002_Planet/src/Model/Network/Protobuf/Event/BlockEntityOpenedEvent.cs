/*
 * Wraps the block-entity-opened payload of an incoming pMessage and forwards only its block_entity
 * to the event-processing service.
 */
using Planet.Service.Network;
using Planet.Tools.Extensions;
using protocol;

namespace Planet.Model.Network.Protobuf.Event
{
    public class BlockEntityOpenedEvent : ProtoEvent
    {
        private readonly pBlockEntityOpenedEvent _event;

        protected override pMessage.Type EventType => pMessage.Type.BLOCK_ENTITY_OPENED_EVENT;
        public override bool Logging => true;

        public BlockEntityOpenedEvent(pMessage message) : base(message)
        {
            // _event is set only when the message actually carries this payload.
            if (message.block_entity_opened_event != null)
                _event = message.block_entity_opened_event;
        }

        public override void ProcessEvent(IProcessEventService processEventService)
        {
            // Only the inner block_entity is passed, not the payload wrapper, so the service never
            // sees other payload fields.
            processEventService.ProcessBlockEntityOpenedEvent(_event.block_entity);
        }

        public override string ToString()
        {
            // The text form reports just the entity's type.
            return $"{EventType}: [type: {_event.block_entity.type}]";
        }
    }
}
