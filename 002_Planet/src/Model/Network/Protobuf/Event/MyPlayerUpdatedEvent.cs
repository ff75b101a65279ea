/*
 * Forwards the player data in the payload to the service's ProcessMyPlayerUpdatedEvent, keeping
 * the default main-thread priority and no logging.
 */
namespace Planet.Model.Network.Protobuf.Event
{
    using Planet.Service.Network;

    using protocol;

    public class MyPlayerUpdatedEvent : ProtoEvent
    {
        private readonly pMyPlayerUpdatedEvent _event;

        protected override pMessage.Type EventType
        {
            get
            {
                return pMessage.Type.MY_PLAYER_UPDATED_EVENT;
            }
        }

        public MyPlayerUpdatedEvent(pMessage message) : base(message)
        {
            // _event is left null when the message has no payload.
            if (message.my_player_updated_event != null)
            {
                _event = message.my_player_updated_event;
            }
        }

        public override void ProcessEvent(IProcessEventService processEventService)
        {
            processEventService.ProcessMyPlayerUpdatedEvent(_event.player);
        }
    }
}
