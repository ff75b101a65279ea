/*
 * Forwards the list of players in the payload to the service, with default scheduling and no
 * logging.
 */
namespace Planet.Model.Network.Protobuf.Event
{
    using Planet.Service.Network;

    using protocol;

    public class PlayerListEvent : ProtoEvent
    {
        private readonly pPlayerListEvent _event;

        protected override pMessage.Type EventType
        {
            get
            {
                return pMessage.Type.PLAYER_LIST_EVENT;
            }
        }

        public PlayerListEvent(pMessage message) : base(message)
        {
            // When the message lacks the payload, _event stays null.
            if (message.player_list_event != null)
            {
                _event = message.player_list_event;
            }
        }

        public override void ProcessEvent(IProcessEventService processEventService)
        {
            processEventService.ProcessPlayerListEvent(_event.players);
        }
    }
}
