/*
 * Holds the map-regions payload and forwards its region list to the service when processed.
 * Logging is on, and the log line shows only the number of regions, not their contents.
 */
namespace Planet.Model.Network.Protobuf.Event
{
    using Planet.Service.Network;

    using protocol;

    using Vector3 = UnityEngine.Vector3;

    public class MapRegionsEvent : ProtoEvent
    {
        private readonly pMapRegionsEvent _event;

        protected override pMessage.Type EventType
        {
            get
            {
                return pMessage.Type.MAP_REGIONS_EVENT;
            }
        }

        public override bool Logging
        {
            get
            {
                return true;
            }
        }

        public MapRegionsEvent(pMessage message) : base(message)
        {
            // The payload is stored only when the message has one; otherwise _event stays null.
            if (message.map_regions_event != null)
            {
                _event = message.map_regions_event;
            }
        }

        public override void ProcessEvent(IProcessEventService processEventService)
        {
            processEventService.ProcessMapRegionsEvent(_event.regions);
        }

        public override string ToString()
        {
            return string.Format("{0}: [regions_count: {1}]", EventType, _event.regions.Count);
        }
    }
}
