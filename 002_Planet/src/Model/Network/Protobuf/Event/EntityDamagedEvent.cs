/*
 * Wraps the entity-damaged payload of an incoming pMessage and forwards four fields to the
 * event-processing service: the damaged entity id, the attacker id, the fatal flag and the damage
 * type.
 */
using Planet.Service.Network;
using Planet.Tools.Extensions;
using protocol;

namespace Planet.Model.Network.Protobuf.Event
{
    public class EntityDamagedEvent : ProtoEvent
    {
        private readonly pEntityDamagedEvent _event;

        protected override pMessage.Type EventType => pMessage.Type.ENTITY_DAMAGED_EVENT;

        public EntityDamagedEvent(pMessage message) : base(message)
        {
            if (message.entity_damaged_event != null)
                _event = message.entity_damaged_event;
        }

        public override void ProcessEvent(IProcessEventService processEventService)
        {
            // The four payload fields are passed as separate arguments in the same order they are
            // printed by ToString.
            processEventService.ProcessEntityDamagedEvent(_event.entity_id, _event.attacker_id, _event.isFatal, _event.damage_type);
        }

        public override string ToString()
        {
            return $"{EventType}: [entity_id:{_event.entity_id}, attacker_id:{_event.attacker_id}, isFatal:{_event.isFatal}, damageType:{_event.damage_type}]";
        }
    }
}
