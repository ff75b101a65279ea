/*
 * Signals a failed attempt to open a block entity; it copies no fields and passes itself to the
 * service, which can still reach the Message set by the base constructor.
 */
namespace Planet.Model.Network.Protobuf.Event
{
    using Planet.Service.Network;

    using protocol;

    public class OpenBlockEntityFailedEvent : ProtoEvent
    {
        protected override pMessage.Type EventType => pMessage.Type.OPEN_BLOCK_ENTITY_FAILED_EVENT;

        public OpenBlockEntityFailedEvent(pMessage message) : base(message)
        {
        }

        public override void ProcessEvent(IProcessEventService processEventService)
        {
            processEventService.ProcessOpenBlockEntityFailedEvent(this);
        }
    }
}
