/*
 * Turns a player move payload into an EntityMove built from start time, duration and target
 * position, and marks the move instant when the duration is zero. TaskType is EnemyActivity
 * instead of Default. The service receives the whole event, so both Move and the raw payload are
 * available to it.
 */
namespace Planet.Model.Network.Protobuf.Event
{
    using Planet.Enums.Thread;
    using Planet.Service.Network;
    using Planet.Tools.Map;

    using protocol;

    using Vector3 = UnityEngine.Vector3;

    public class PlayerMoveEvent : ProtoEvent
    {
        public Multiplayer.EntityMove Move;
        public pPlayerMoveEvent ProtoEvent { get; private set; }

        protected override pMessage.Type EventType
        {
            get
            {
                return pMessage.Type.PLAYER_MOVE_EVENT;
            }
        }

        public override TaskType TaskType
        {
            get
            {
                return TaskType.EnemyActivity;
            }
        }

        public PlayerMoveEvent(pMessage message) : base(message)
        {
            if (message.player_move_event != null)
            {
                ProtoEvent = message.player_move_event;
                // For example, duration 0 gives an instant move and duration 250 a non-instant
                // one; Move and ProtoEvent stay null when the payload is missing.
                Move = new Multiplayer.EntityMove(ProtoEvent.time, ProtoEvent.duration, ProtoEvent.player_position).SetInstant(ProtoEvent.duration == 0);
            }
        }

        public override void ProcessEvent(IProcessEventService processEventService)
        {
            processEventService.ProcessPlayerMoveEvent(this);
        }

        public override string ToString()
        {
            // is_instant here is the payload's own flag, not the value derived from duration in
            // the constructor.
            return string.Format(
                "{0}: [player_id:{1}; chunk_position:{2}; position_in_chunk:{3}; is_instant:{4}]",
                EventType,
                ProtoEvent.user_id,
                new Vector2i(ProtoEvent.player_position.chunk_position.x, ProtoEvent.player_position.chunk_position.z),
                new Vector3(ProtoEvent.player_position.x, ProtoEvent.player_position.y, ProtoEvent.player_position.z),
                ProtoEvent.is_instant);
        }
    }
}
