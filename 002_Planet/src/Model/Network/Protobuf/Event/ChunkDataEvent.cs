/*
 * Wraps a chunk-data message, turns its x/z chunk position into a Vector2i and passes that
 * position plus the raw payload to the event-processing service. It asks for High priority and the
 * ChunkData task type.
 */
using Planet.Enums.Thread;
using Planet.Service.Network;
using Planet.Tools.Map;
using protocol;

namespace Planet.Model.Network.Protobuf.Event
{
    internal class ChunkDataEvent : ProtoEvent
    {
        private readonly pChunkDataEvent _event;

        /// <summary>
        /// Built fresh on each access from x and z only; for example, chunk_position (3, 7) becomes
        /// Vector2i(3, 7). Both ProcessEvent and ToString read it.
        /// </summary>
        private Vector2i ChunkPosition => 
            new Vector2i(_event.chunk_position.x, _event.chunk_position.z);

        public override Priority EventPriority => Priority.High;

        protected override pMessage.Type EventType => pMessage.Type.CHUNK_DATA_EVENT;

        public override TaskType TaskType => TaskType.ChunkData;

        public ChunkDataEvent(pMessage message) : base(message)
        {
            if (message.chunk_data_event != null)
                _event = message.chunk_data_event;
        }

        public override void ProcessEvent(IProcessEventService processEventService)
        {
            // The payload goes along unchanged next to the derived position, so the service gets
            // both forms.
            processEventService.ProcessChunkDataEvent(ChunkPosition, _event);
        }

        public override string ToString()
        {
            return $"{EventType}: [Position:{ChunkPosition}]";
        }
    }
}
