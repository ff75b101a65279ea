/*
 * Passes the coins granted for a completed reward task to the service. The class says "activity",
 * while the message type and payload say "task". Logging is on, and the log prints the coin
 * amount.
 */
namespace Planet.Model.Network.Protobuf.Event
{
    using Planet.Service.Network;

    using protocol;

    internal class RewardActivitySucceededEvent : ProtoEvent
    {
        private readonly pRewardTaskSucceededEvent _event;

        protected override pMessage.Type EventType
        {
            get
            {
                return pMessage.Type.REWARD_TASK_SUCCEEDED_EVENT;
            }
        }

        public override bool Logging
        {
            get
            {
                return true;
            }
        }

        public RewardActivitySucceededEvent(pMessage message)
            : base(message)
        {
            if (message.reward_task_succeeded_event != null)
            {
                _event = message.reward_task_succeeded_event;
            }
        }

        public override void ProcessEvent(IProcessEventService processEventService)
        {
            processEventService.ProcessRewardActivitySucceededEvent(_event.reward_coins);
        }

        public override string ToString()
        {
            // For example, 50 coins logs as "REWARD_TASK_SUCCEEDED_EVENT: reward_coins:50".
            return string.Format("{0}: reward_coins:{1}", EventType, _event.reward_coins);
        }
    }
}
