/*
 * Wraps the map-entity-removed payload of an incoming pMessage and picks one of two service
 * handlers depending on who consumed the entity.
 */
using Planet.Service.Network;
using protocol;

namespace Planet.Model.Network.Protobuf.Event
{
    public class MapEntityRemovedEvent : ProtoEvent
    {
        private readonly pMapEntityRemovedEvent _event;

        protected override pMessage.Type EventType => pMessage.Type.MAP_ENTITY_REMOVED_EVENT;

        public MapEntityRemovedEvent(pMessage message) : base(message)
        {
            if (message.map_entity_removed_event != null)
                _event = message.map_entity_removed_event;
        }

        public override void ProcessEvent(IProcessEventService processEventService)
        {
            // A non-zero consumer_id turns the removal into a pickup: with id 5 and consumer_id
            // 12, ProcessItemPickedUpEvent(5, 12) runs. With consumer_id 0, only
            // ProcessMapEntityRemovedEvent(5) runs.
            if (_event.consumer_id != 0)
                processEventService.ProcessItemPickedUpEvent(_event.id, _event.consumer_id);
            else
                processEventService.ProcessMapEntityRemovedEvent(_event.id);
        }

        public override string ToString()
        {
            // Prints consumer_id under the label player_id.
            return $"MapEntityRemovedEvent id: {_event.id}; player_id: {_event.consumer_id}";
        }
    }
}
