/*
 * Passes the server ping payload to the service. It overrides two scheduling defaults of the base
 * class: Immediate returns true instead of false, and EventPriority returns Highest instead of
 * MainThread.
 */
namespace Planet.Model.Network.Protobuf.Event
{
    using Planet.Enums.Thread;
    using Planet.Service.Network;

    using protocol;

    internal class PingEvent : ProtoEvent
    {
        private readonly pPingEvent _event;

        protected override pMessage.Type EventType
        {
            get
            {
                return pMessage.Type.PING_EVENT;
            }
        }

        public override bool Immediate
        {
            get
            {
                return true;
            }
        }

        public override Priority EventPriority
        {
            get
            {
                return Priority.Highest;
            }
        }

        public PingEvent(pMessage message) : base(message)
        {
            // Unlike most events here there is no presence check; the payload reference is stored
            // as it is and forwarded unchanged.
            _event = message.ping_event;
        }

        public override void ProcessEvent(IProcessEventService processEventService)
        {
            processEventService.ProcessPingEvent(_event);
        }
    }
}
