/*
 * Signals a failed chunk rental; nothing is copied from the payload, and the whole event,
 * including the Message set by the base constructor, goes to the service.
 */
namespace Planet.Model.Network.Protobuf.Event
{
    using Planet.Service.Network;

    using protocol;

    public class RentChunksFailedEvent : ProtoEvent
    {
        protected override pMessage.Type EventType => pMessage.Type.RENT_CHUNKS_FAILED_EVENT;

        public RentChunksFailedEvent(pMessage message) : base(message)
        {
        }

        public override void ProcessEvent(IProcessEventService processEventService)
        {
            processEventService.ProcessRentChunksFailedEvent(this);
        }
    }
}
