/*
 * Signals a successful chunk rental by calling the service with no arguments; nothing in the
 * message is read beyond the base type check.
 */
namespace Planet.Model.Network.Protobuf.Event
{
    using Planet.Service.Network;

    using protocol;

    public class RentChunksSucceededEvent : ProtoEvent
    {
        protected override pMessage.Type EventType => pMessage.Type.RENT_CHUNKS_SUCCEEDED_EVENT;

        public RentChunksSucceededEvent(pMessage message) : base(message)
        {
        }

        public override void ProcessEvent(IProcessEventService processEventService)
        {
            processEventService.ProcessRentChunksSucceededEvent();
        }
    }
}
