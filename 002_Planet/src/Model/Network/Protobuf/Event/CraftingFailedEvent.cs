/*
 * Wraps the crafting-failed payload of an incoming pMessage and hands the event object itself to
 * the event-processing service.
 */
using Planet.Service.Network;
using Planet.Tools.Extensions;
using protocol;

namespace Planet.Model.Network.Protobuf.Event
{
    public class CraftingFailedEvent : ProtoEvent
    {
        private readonly pCraftingFailedEvent _event;

        protected override pMessage.Type EventType => pMessage.Type.CRAFTING_FAILED_EVENT;
        public override bool Logging => true;

        public CraftingFailedEvent(pMessage message): base(message)
        {
            // _event is assigned only when the payload is present.
            if (message.crafting_failed_event != null)
                _event = message.crafting_failed_event;
        }

        public override void ProcessEvent(IProcessEventService processEventService)
        {
            // The event object itself is passed, not unpacked fields, so the service works from
            // this wrapper.
            processEventService.ProcessCraftingFailedEvent(this);            
        }

        public override string ToString()
        {
            // Only the error code appears in the text form.
            return $"{EventType}: [error_code:{_event.error_code}]";
        }
    }
}
