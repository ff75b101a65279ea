using Planet.Service.Network;
using protocol;

namespace Planet.Model.Network.Protobuf.Event
{
    internal class BonusGrantedEvent : ProtoEvent
    {
        private readonly pBonusGrantedEvent _event;

        protected override pMessage.Type EventType => pMessage.Type.BONUS_GRANTED_EVENT;
        public override bool Logging => true;

        public BonusGrantedEvent(pMessage message) : base(message)
        {
            if (message.bonus_granted_event != null)
                _event = message.bonus_granted_event;
        }

        public override void ProcessEvent(IProcessEventService processEventService)
        {
            // The whole payload object is handed over, so the service reads type and amount
            // itself.
            processEventService.ProcessBonusGrantedEvent(_event);
        }

        public override string ToString()
        {
            // The label is the class name written out, not EventType as in most sibling wrappers.
            return $"BonusGrantedEvent. type: {_event.type}; ammount: {_event.amount}";
        }
    }
}
