/*
 * Confirms a shop purchase by passing the shop id and shop item id from the payload to the
 * service; Logging is on, and the log line shows the same two ids.
 */
namespace Planet.Model.Network.Protobuf.Event
{
    using Planet.Service.Network;

    using protocol;

    internal class PurchaseSucceededEvent : ProtoEvent
    {
        private readonly pPurchaseSucceededEvent _event;

        protected override pMessage.Type EventType
        {
            get
            {
                return pMessage.Type.PURCHASE_SUCCEEDED_EVENT;
            }
        }

        public override bool Logging
        {
            get
            {
                return true;
            }
        }

        public PurchaseSucceededEvent(pMessage message) : base(message)
        {
            // _event stays null when no payload came with the message.
            if (message.purchase_succeeded_event != null)
            {
                _event = message.purchase_succeeded_event;
            }
        }

        public override void ProcessEvent(IProcessEventService processEventService)
        {
            processEventService.ProcessPurchaseSucceededEvent(_event.shop_id, _event.shop_item_id);
        }

        public override string ToString()
        {
            // For example, "PURCHASE_SUCCEEDED_EVENT: [shop_id:2; shop_item_id:15]".
            return string.Format("{0}: [shop_id:{1}; shop_item_id:{2}]", EventType, _event.shop_id, _event.shop_item_id);
        }
    }
}
