/*
 * Turns a hand message into a call to the event-processing service with the user id and an
 * ActionType. The gesture is translated through a fixed mapping. It asks for the EnemyActivity
 * task type.
 */
using Planet.Enums;
using Planet.Enums.Thread;
using Planet.Service.Network;
using protocol;

namespace Planet.Model.Network.Protobuf.Event
{
    internal class HandEvent : ProtoEvent
    {
        private readonly pHandEvent _event;

        protected override pMessage.Type EventType => pMessage.Type.HAND_EVENT;
        /// <summary>
        /// Overrides the base task type so hand events are classed as EnemyActivity.
        /// </summary>
        public override TaskType TaskType => TaskType.EnemyActivity;

        public HandEvent(pMessage message) : base(message)
        {
            if (message.hand_event != null)
                _event = message.hand_event;
        }

        public override void ProcessEvent(IProcessEventService processEventService)
        {
            processEventService.ProcessHandEvent(_event.user_id, GetActionType(_event.gesture));
        }

        /// <summary>
        /// Translates each of six known gestures into its ActionType one to one; for example,
        /// HOLD_FINISH gives HoldFinish and EATING gives Eat.
        /// </summary>
        private static ActionType GetActionType(HandGesture gesture)
        {
            switch (gesture)
            {
                case HandGesture.CLICK:
                    return ActionType.Click;
                case HandGesture.HOLD_START:
                    return ActionType.HoldStart;
                case HandGesture.HOLD_FINISH:
                    return ActionType.HoldFinish;
                case HandGesture.AIMING_START:
                    return ActionType.StartAiming;
                case HandGesture.AIMING_STOP:
                    return ActionType.StopAiming;
                case HandGesture.EATING:
                    return ActionType.Eat;
                // Any gesture outside the six listed cases is passed on as Click.
                default:
                    return ActionType.Click;
            }
        }
    }
}
