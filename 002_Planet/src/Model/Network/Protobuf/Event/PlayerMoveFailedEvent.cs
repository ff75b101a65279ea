/*
 * Reports that the player's move was rejected. The service gets the whole event, and the log line
 * shows the error code plus the rollback position converted by Chunk.ToWorldPosition.
 */
namespace Planet.Model.Network.Protobuf.Event
{
    using Planet.Service.Network;

    using protocol;

    public class PlayerMoveFailedEvent : ProtoEvent
    {
        private readonly pPlayerMoveFailedEvent _event;

        protected override pMessage.Type EventType
        {
            get
            {
                return pMessage.Type.PLAYER_MOVE_FAILED_EVENT;
            }
        }

        public override bool Logging
        {
            get
            {
                return true;
            }
        }

        public PlayerMoveFailedEvent(pMessage message)
            : base(message)
        {
            // _event stays null if the message carries no payload.
            if (message.player_move_failed_event != null)
            {
                _event = message.player_move_failed_event;
            }
        }

        public override void ProcessEvent(IProcessEventService processEventService)
        {
            processEventService.ProcessPlayerMoveFailedEvent(this);
        }

        public override string ToString()
        {
            // The rollback position is converted only for display; the stored payload keeps its
            // original form.
            return string.Format(
                "{0}: [error_code:{1}, rollback_position:{2}]",
                EventType,
                _event.error_code,
                Model.Map.Chunk.ToWorldPosition(_event.rollback_position));
        }
    }
}
