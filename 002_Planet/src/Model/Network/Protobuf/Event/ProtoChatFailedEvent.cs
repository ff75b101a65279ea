/*
 * Signals a failed chat send; it copies no fields, and the service receives the event, whose
 * Message the base constructor has set.
 */
namespace Planet.Model.Network.Protobuf.Event
{
    using Planet.Service.Network;

    using protocol;

    public class ProtoChatFailedEvent : ProtoEvent
    {
        protected override pMessage.Type EventType => pMessage.Type.CHAT_FAILED_EVENT;

        public ProtoChatFailedEvent(pMessage message) : base(message)
        {
        }

        public override void ProcessEvent(IProcessEventService processEventService)
        {
            processEventService.ProcessProtoChatFailedEvent(this);
        }
    }
}
