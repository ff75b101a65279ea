/*
 * Carries whether the room is still accessible after leaving the map and forwards only that flag
 * to the service, with Logging switched on.
 */
namespace Planet.Model.Network.Protobuf.Event
{
    using Planet.Service.Network;

    using protocol;

    internal class MapLeftEvent : ProtoEvent
    {
        private readonly bool _isRoomAccessible;

        protected override pMessage.Type EventType
        {
            get
            {
                return pMessage.Type.MAP_LEFT_EVENT;
            }
        }

        public override bool Logging
        {
            get
            {
                return true;
            }
        }

        public MapLeftEvent(pMessage message)
            : base(message)
        {
            // Without a payload the flag keeps its default of false, so the service is told the
            // room is not accessible.
            if (message.map_left_event != null)
            {
                _isRoomAccessible = message.map_left_event.is_room_accessible;
            }
        }

        public override void ProcessEvent(IProcessEventService processEventService)
        {
            processEventService.ProcessMapLeftEvent(_isRoomAccessible);
        }
    }
}
