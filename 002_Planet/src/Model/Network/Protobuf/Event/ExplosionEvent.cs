/*
 * Wraps the explosion payload of an incoming pMessage and hands the whole payload to the
 * event-processing service.
 */
using Planet.Service.Network;
using Planet.Tools.Extensions;
using protocol;

namespace Planet.Model.Network.Protobuf.Event
{
    public class ExplosionEvent : ProtoEvent
    {
        private readonly pExplosionEvent _event;

        protected override pMessage.Type EventType => pMessage.Type.EXPLOSION_EVENT;
        public override bool Logging => true;

        public ExplosionEvent(pMessage message) : base(message)
        {
            if (message.explosion_event != null)
                _event = message.explosion_event;
        }

        public override void ProcessEvent(IProcessEventService processEventService)
        {
            processEventService.ProcessExplosionEvent(_event);
        }

        public override string ToString()
        {
            // power is optional: when powerSpecified is false the text shows -1 in its place, for
            // example "power:-1". The position is formatted through ConvertToString.
            return $"{EventType}: [position:{_event.position.ConvertToString()}; power:{(_event.powerSpecified ? _event.power : -1)}]";
        }
    }
}
