/*
 * Wraps a map-entity update payload and turns its time, position and teleport flag into an
 * EntityMove. The process-event service receives that move together with the raw payload. An event
 * can be built from a whole message or straight from the payload, and either way Move is set once
 * construction finishes. Processing logs through SLogger first and then hands this object to the
 * service.
 */
namespace Planet.Model.Network.Protobuf.Event
{
    using Planet.Service.Network;
    using Planet.Tools;

    using protocol;

    using Vector3 = UnityEngine.Vector3;

    public class MapEntityUpdatedEvent : ProtoEvent
    {
        public Multiplayer.EntityMove Move;
        public pMapEntityUpdatedEvent ProtoEvent { get; private set; }

        protected override pMessage.Type EventType => pMessage.Type.MAP_ENTITY_UPDATED_EVENT;

        /// <summary>
        /// Chains to the payload constructor, so the base type check does not run and Message stays
        /// unset for events built this way.
        /// </summary>
        public MapEntityUpdatedEvent(pMessage message) : this(message.map_entity_updated_event)
        {
        }

        public MapEntityUpdatedEvent(pMapEntityUpdatedEvent @event)
        {
            ProtoEvent = @event;
            // A teleport is marked as an instant move.
            Move = new Multiplayer.EntityMove(ProtoEvent.time, ProtoEvent.entity.position).SetInstant(@event.is_teleport);
        }

        public override void ProcessEvent(IProcessEventService processEventService)
        {
            // Passes the ToString method group rather than a string built beforehand.
            Planet.Tools.SLogger.Log(SLogger.LogComponents.Events, ToString, false);
            processEventService.ProcessMapEntityUpdatedEvent(this);
        }

        public override string ToString()
        {
            return string.Format(
                "[MapEntityUpdatedEvent] entity_id: {0} type: {1} position: {2} source_entity_id: {3} _event.entity.item_entity is null: {4}",
                ProtoEvent.entity.entity_id,
                ProtoEvent.entity.type,
                Model.Map.Chunk.ToWorldPosition(ProtoEvent.entity.position),
                ProtoEvent.source_entity_id,
                ProtoEvent.entity.item_entity == null);
        }
    }
}
