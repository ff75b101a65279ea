/*
 * Marks a failed in-app purchase and hands the event object itself to the event-processing
 * service. It keeps no payload field of its own.
 */
using Planet.Service.Network;
using protocol;

namespace Planet.Model.Network.Protobuf.Event
{
    public class InAppPurchaseFailedEvent: ProtoEvent
    {
        protected override pMessage.Type EventType => pMessage.Type.INAPP_FAILED_EVENT;
        public override bool Logging => true;

        public InAppPurchaseFailedEvent(pMessage message): base(message)
        {
        }

        public override void ProcessEvent(IProcessEventService processEventService)
        {
            processEventService.ProcessInAppPurchaseFailedEvent(this);
        }

        public override string ToString()
        {
            // Reads error code, receipt and should_retry from the base Message on each call,
            // because this class caches no payload.
            return $"{EventType}: [error:{Message.inapp_failed_event.error_code} receiptId:{Message.inapp_failed_event.receipt} shouldRetry:{Message.inapp_failed_event.should_retry}]";
        }
    }
}
