/*
 * Wraps the hand-action-failed payload of an incoming pMessage and hands the event object itself
 * to the event-processing service.
 */
using Planet.Service.Network;
using Planet.Tools.Extensions;
using protocol;

namespace Planet.Model.Network.Protobuf.Event
{
    public class HandActionFailedEvent : ProtoEvent
    {
        private readonly pHandActionFailedEvent _event;

        protected override pMessage.Type EventType => pMessage.Type.HAND_ACTION_FAILED_EVENT;
        public override bool Logging => true;

        public HandActionFailedEvent(pMessage message) : base(message)
        {
            // The payload is stored only when the message carries it.
            if (message.hand_action_failed_event != null)
                _event = message.hand_action_failed_event;
        }

        public override void ProcessEvent(IProcessEventService processEventService)
        {
            // The whole wrapper is passed, not its unpacked fields, so the service reads from this
            // object.
            processEventService.ProcessHandActionFailedEvent(this);            
        }

        public override string ToString()
        {
            // The text form shows only the error code.
            return $"{EventType}: [error_code:{_event.error_code}]";
        }
    }
}
