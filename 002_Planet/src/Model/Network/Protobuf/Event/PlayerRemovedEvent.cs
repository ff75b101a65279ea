/*
 * Tells the service that a player was removed, identified by the payload's user_id, with default
 * scheduling and no logging.
 */
namespace Planet.Model.Network.Protobuf.Event
{
    using Planet.Service.Network;

    using protocol;

    internal class PlayerRemovedEvent : ProtoEvent
    {
        private readonly pPlayerRemovedEvent _event;

        protected override pMessage.Type EventType
        {
            get
            {
                return pMessage.Type.PLAYER_REMOVED_EVENT;
            }
        }

        public PlayerRemovedEvent(pMessage message)
            : base(message)
        {
            if (message.player_removed_event != null)
            {
                _event = message.player_removed_event;
            }
        }

        public override void ProcessEvent(IProcessEventService processEventService)
        {
            // user_id is cast explicitly to int because the service takes an int id, so the value
            // must fit in an int.
            processEventService.ProcessPlayerRemovedEvent((int)_event.user_id);
        }
    }
}
