/*
 * Carries a new player position from the server and passes it to the service unchanged. Logging is
 * on, and the log line renders the position with the ConvertToString extension from
 * Planet.Tools.Extensions.
 */
namespace Planet.Model.Network.Protobuf.Event
{
    using Planet.Service.Network;
    using Planet.Tools.Extensions;

    using protocol;

    internal class PositionChangedEvent : ProtoEvent
    {
        private readonly pPositionChangedEvent _event;

        protected override pMessage.Type EventType
        {
            get
            {
                return pMessage.Type.POSITION_CHANGED_EVENT;
            }
        }

        public override bool Logging
        {
            get
            {
                return true;
            }
        }

        public PositionChangedEvent(pMessage message) : base(message)
        {
            // Without a payload, _event stays null.
            if (message.position_changed_event != null)
            {
                _event = message.position_changed_event;
            }
        }

        public override void ProcessEvent(IProcessEventService processEventService)
        {
            processEventService.ProcessPositionChangedEvent(_event.player_position);
        }

        public override string ToString()
        {
            return string.Format("{0}: [{1}]", EventType, _event.player_position.ConvertToString());
        }
    }
}
