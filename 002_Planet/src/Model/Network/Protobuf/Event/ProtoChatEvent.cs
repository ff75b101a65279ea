/*
 * Delivers a chat line to the service as its source and message text from the payload, with
 * default scheduling and no logging.
 */
namespace Planet.Model.Network.Protobuf.Event
{
    using Planet.Service.Network;

    using protocol;

    internal class ProtoChatEvent : ProtoEvent
    {
        private readonly pChatEvent _event;

        protected override pMessage.Type EventType
        {
            get
            {
                return pMessage.Type.CHAT_EVENT;
            }
        }

        public ProtoChatEvent(pMessage message)
            : base(message)
        {
            // _event stays null when the message has no chat payload.
            if (message.chat_event != null)
            {
                _event = message.chat_event;
            }
        }

        public override void ProcessEvent(IProcessEventService processEventService)
        {
            processEventService.ProcessProtoChatEvent(_event.source, _event.message);
        }
    }
}
