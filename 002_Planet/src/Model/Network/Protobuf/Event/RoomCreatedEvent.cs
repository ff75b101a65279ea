/*
 * Forwards a newly created room from the payload to the service and logs the room's game mode and
 * id.
 */
namespace Planet.Model.Network.Protobuf.Event
{
    using Planet.Service.Network;

    using protocol;

    internal class RoomCreatedEvent : ProtoEvent
    {
        private readonly pRoomCreatedEvent _event;

        protected override pMessage.Type EventType
        {
            get
            {
                return pMessage.Type.ROOM_CREATED_EVENT;
            }
        }

        public override bool Logging
        {
            get
            {
                return true;
            }
        }

        public RoomCreatedEvent(pMessage message)
            : base(message)
        {
            // _event stays null when the payload is absent.
            if (message.room_created_event != null)
            {
                _event = message.room_created_event;
            }
        }

        public override void ProcessEvent(IProcessEventService processEventService)
        {
            processEventService.ProcessRoomCreatedEvent(_event.room);
        }

        public override string ToString()
        {
            return string.Format("{0}: [game_mode: {1}, id: {2}]", EventType, _event.room.game_mode, _event.room.id);
        }
    }
}
