/*
 * Delivers a server notification text: on processing, the payload's message string goes to the
 * service. Logging is enabled, so the same text appears in the log line.
 */
namespace Planet.Model.Network.Protobuf.Event
{
    using Planet.Service.Network;

    using protocol;

    internal class NotificationMessageEvent : ProtoEvent
    {
        private readonly pNotificationMessageEvent _event;

        protected override pMessage.Type EventType
        {
            get
            {
                return pMessage.Type.NOTIFICATION_MESSAGE_EVENT;
            }
        }

        public override bool Logging
        {
            get
            {
                return true;
            }
        }

        public NotificationMessageEvent(pMessage message)
            : base(message)
        {
            // The payload is kept only when present; otherwise _event stays null.
            if (message.notification_message_event != null)
            {
                _event = message.notification_message_event;
            }
        }

        public override void ProcessEvent(IProcessEventService processEventService)
        {
            processEventService.ProcessNotificationMessageEvent(_event.message);
        }

        public override string ToString()
        {
            // For example, a payload message "Hello" logs as "NOTIFICATION_MESSAGE_EVENT:
            // [message: Hello]".
            return string.Format("{0}: [message: {1}]", EventType, _event.message);
        }
    }
}
