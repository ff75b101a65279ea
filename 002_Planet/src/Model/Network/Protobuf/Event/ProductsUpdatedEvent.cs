/*
 * Passes the updated in-app product list from an INAPPS_UPDATED_EVENT message to the service. The
 * class and handler use "products" naming, while the message type and payload use "inapps".
 */
namespace Planet.Model.Network.Protobuf.Event
{
    using Planet.Service.Network;

    using protocol;

    internal class ProductsUpdatedEvent : ProtoEvent
    {
        private readonly pInappsUpdatedEvent _event;

        protected override pMessage.Type EventType
        {
            get
            {
                return pMessage.Type.INAPPS_UPDATED_EVENT;
            }
        }

        public ProductsUpdatedEvent(pMessage message)
            : base(message)
        {
            // _event stays null when the message has no payload.
            if (message.inapps_updated_event != null)
            {
                _event = message.inapps_updated_event;
            }
        }

        public override void ProcessEvent(IProcessEventService processEventService)
        {
            processEventService.ProcessProductsUpdatedEvent(_event.inapps);
        }
    }
}
