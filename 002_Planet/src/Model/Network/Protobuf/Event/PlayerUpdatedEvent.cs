/*
 * Forwards the player data from the payload to the service's ProcessEnemyUpdatedEvent, with
 * default scheduling and no logging.
 */
namespace Planet.Model.Network.Protobuf.Event
{
    using Planet.Service.Network;

    using protocol;

    internal class PlayerUpdatedEvent : ProtoEvent
    {
        private readonly pPlayerUpdatedEvent _event;

        protected override pMessage.Type EventType
        {
            get
            {
                return pMessage.Type.PLAYER_UPDATED_EVENT;
            }
        }

        public PlayerUpdatedEvent(pMessage message)
            : base(message)
        {
            // _event is null when the payload is absent.
            if (message.player_updated_event != null)
            {
                _event = message.player_updated_event;
            }
        }

        public override void ProcessEvent(IProcessEventService processEventService)
        {
            processEventService.ProcessEnemyUpdatedEvent(_event.player);
        }
    }
}
