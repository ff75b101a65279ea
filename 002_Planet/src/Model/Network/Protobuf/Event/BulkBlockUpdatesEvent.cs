/*
 * Wraps the bulk-block-updates payload of an incoming pMessage and reports its chunk position and
 * is_stopped flag to the event-processing service.
 */
using Planet.Service.Network;
using protocol;

namespace Planet.Model.Network.Protobuf.Event
{
    internal class BulkBlockUpdatesEvent : ProtoEvent
    {
        private readonly pBulkBlockUpdatesEvent _event;

        protected override pMessage.Type EventType => pMessage.Type.BULK_BLOCK_UPDATES_EVENT;

        public BulkBlockUpdatesEvent(pMessage message) : base(message)
        {
            if (message.bulk_block_updates_event != null)
                _event = message.bulk_block_updates_event;
        }

        public override void ProcessEvent(IProcessEventService processEventService)
        {
            // The two fields go to the service as separate arguments; the payload object itself is
            // not passed on.
            processEventService.ProcessBulkBlockUpdatesEvent(_event.chunk_position, _event.is_stopped);
        }
    }
}
