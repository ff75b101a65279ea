/*
 * Reports a failed shop purchase without copying the payload. The service gets the whole event,
 * and ToString reads purchase_failed_event straight from Message.
 */
namespace Planet.Model.Network.Protobuf.Event
{
    using Planet.Service.Network;

    using protocol;

    public class PurchaseFailedEvent : ProtoEvent
    {
        protected override pMessage.Type EventType
        {
            get
            {
                return pMessage.Type.PURCHASE_FAILED_EVENT;
            }
        }

        public override bool Logging
        {
            get
            {
                return true;
            }
        }

        public PurchaseFailedEvent(pMessage message) : base(message)
        {
        }

        public override void ProcessEvent(IProcessEventService processEventService)
        {
            processEventService.ProcessPurchaseFailedEvent(this);
        }

        public override string ToString()
        {
            // Message is set because the constructor goes through the base type check; the error
            // code, shop ids and available inventory space are printed.
            pPurchaseFailedEvent ev = this.Message.purchase_failed_event;

            return string.Format("{0}: [errorCode:{1}; shop_id:{2}; shop_item_id:{3}; available_inventory_space: {4}]",
                this.EventType, ev.error_code, ev.shop_id, ev.shop_item_id, ev.available_inventory_space);
        }
    }
}
