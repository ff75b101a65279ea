/*
 * Wraps the found-room-list payload of an incoming pMessage and passes its rooms collection to the
 * event-processing service.
 */
using Planet.Service.Network;
using protocol;

namespace Planet.Model.Network.Protobuf.Event
{
    public class FoundRoomsEvent : ProtoEvent
    {
        private readonly pFoundRoomListEvent _event;

        protected override pMessage.Type EventType => pMessage.Type.FOUND_ROOM_LIST_EVENT;

        public FoundRoomsEvent(pMessage message) : base(message)
        {
            if (message.found_room_list_event != null)
                _event = message.found_room_list_event;
        }

        public override void ProcessEvent(IProcessEventService processEventService)
        {
            // Only the rooms collection is forwarded; nothing else in the payload reaches the
            // service.
            processEventService.ProcessFoundRoomsEvent(_event.rooms);
        }

        public override string ToString()
        {
            // Reports only how many rooms arrived, not their contents.
            return $"{EventType}: [count:{_event.rooms.Count}]";
        }
    }
}
