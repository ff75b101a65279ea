/*
 * Forwards the list of rented chunks from the payload to the service, with default scheduling and
 * no logging.
 */
namespace Planet.Model.Network.Protobuf.Event
{
    using Planet.Service.Network;

    using protocol;

    public class RentedChunksEvent : ProtoEvent
    {
        private readonly pRentedChunksEvent _event;

        protected override pMessage.Type EventType
        {
            get
            {
                return pMessage.Type.RENTED_CHUNKS_EVENT;
            }
        }

        public RentedChunksEvent(pMessage message) : base(message)
        {
            // _event stays null if the payload is absent.
            if (message.rented_chunks_event != null)
            {
                _event = message.rented_chunks_event;
            }
        }

        public override void ProcessEvent(IProcessEventService processEventService)
        {
            processEventService.ProcessRentedChunksEvent(_event.rented_chunks);
        }
    }
}
