/*
 * Forwards a room list and its list type from the payload to the service, and logs the type with
 * the number of rooms rather than the rooms themselves.
 */
namespace Planet.Model.Network.Protobuf.Event
{
    using Planet.Service.Network;

    using protocol;

    public class RoomListEvent : ProtoEvent
    {
        private readonly pRoomListEvent _event;

        protected override pMessage.Type EventType
        {
            get
            {
                return pMessage.Type.ROOM_LIST_EVENT;
            }
        }

        public RoomListEvent(pMessage message) : base(message)
        {
            // _event stays null when the payload is absent.
            if (message.room_list_event != null)
            {
                _event = message.room_list_event;
            }
        }

        public override void ProcessEvent(IProcessEventService processEventService)
        {
            processEventService.ProcessRoomListEvent(_event.type, _event.rooms);
        }

        public override string ToString()
        {
            return string.Format("{0}: [type:{1}, count:{2}]", EventType, _event.type, _event.rooms.Count);
        }
    }
}
