/*
 * Wraps the in-app-succeeded payload of an incoming pMessage and forwards its receipt and product
 * id to the event-processing service.
 */
using Planet.Service.Network;
using protocol;

namespace Planet.Model.Network.Protobuf.Event
{
    internal class InAppPurchaseSucceededEvent : ProtoEvent
    {
        private readonly pInappSucceededEvent _event;

        protected override pMessage.Type EventType => pMessage.Type.INAPP_SUCCEEDED_EVENT;
        public override bool Logging => true;

        public InAppPurchaseSucceededEvent(pMessage message) : base(message)
        {
            // _event is assigned only when the payload exists.
            if (message.inapp_succeeded_event != null)
                _event = message.inapp_succeeded_event;
        }

        public override void ProcessEvent(IProcessEventService processEventService)
        {
            // The receipt and the inapp_id go to the service as two separate arguments.
            processEventService.ProcessInAppPurchaseSucceededEvent(_event.receipt, _event.inapp_id);
        }

        public override string ToString()
        {
            // Prints inapp_id under the label productId.
            return $"{EventType}: [receipt:{_event.receipt}, productId:{_event.inapp_id}]";
        }
    }
}
