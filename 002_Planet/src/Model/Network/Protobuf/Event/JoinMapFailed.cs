/*
 * Wraps the join-map-failed payload of an incoming pMessage and hands the event object itself to
 * the event-processing service.
 */
using Planet.Service.Network;
using Planet.Tools.Extensions;
using protocol;

namespace Planet.Model.Network.Protobuf.Event
{
    public class JoinMapFailed : ProtoEvent
    {
        private readonly pJoinMapFailedEvent _event;

        protected override pMessage.Type EventType => pMessage.Type.JOIN_MAP_FAILED_EVENT;
        public override bool Logging => true;

        public JoinMapFailed(pMessage message) : base(message)
        {
            // The payload is stored only when present; otherwise _event stays null.
            if (message.join_map_failed_event != null)
                _event = message.join_map_failed_event;
        }

        public override void ProcessEvent(IProcessEventService processEventService)
        {
            // The wrapper is passed as a whole, not its fields.
            processEventService.ProcessJoinMapFailed(this);
        }

        public override string ToString()
        {
            // Only the error code is shown.
            return $"{EventType}: [error_code:{_event.error_code}]";
        }
    }
}
