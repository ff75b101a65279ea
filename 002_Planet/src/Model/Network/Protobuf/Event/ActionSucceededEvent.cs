/*
 * Wraps the action-succeeded payload of an incoming pMessage and reports the succeeded action's
 * type to the event-processing service, cast to pMessage.Type.
 */
using Planet.Service.Network;
using Planet.Tools.Extensions;
using protocol;

namespace Planet.Model.Network.Protobuf.Event
{
    public class ActionSucceededEvent : ProtoEvent
    {
        private readonly pActionSucceededEvent _event;
        protected override pMessage.Type EventType => pMessage.Type.ACTION_SUCCEEDED_EVENT;
        public override bool Logging => true;

        public ActionSucceededEvent(pMessage message) : base(message)
        {
            // The payload is stored only when present; otherwise _event stays null.
            if (message.action_succeeded_event != null)
                _event = message.action_succeeded_event;
        }

        public override void ProcessEvent(IProcessEventService processEventService)
        {
            processEventService.ProcessActionSucceededEvent((pMessage.Type)_event.action_type);
        }

        public override string ToString()
        {
            // The same cast is used here, so the text names the enum member and not the raw value.
            return $"{EventType}: [type: {(pMessage.Type)_event.action_type}]";
        }
    }
}
