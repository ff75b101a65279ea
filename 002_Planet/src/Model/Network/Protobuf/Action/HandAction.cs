/*
 * Describes what the player's hand does on the map: a gesture, a use of the item in a slot, or a
 * use of a given item. Each of the three constructors fills exactly one field of pHandAction and
 * leaves the others unset. ToString picks its format by whether an item was set.
 */
using Planet.Model.Network.Protobuf.Elements;
using protocol;
using Planet.Enums;
using ActionType = Planet.Enums.ActionType;

namespace Planet.Model.Network.Protobuf.Action
{
    internal class HandAction : ProtoAction
    {
        public override pMessage.Type ProtoActionType { get { return pMessage.Type.HAND_ACTION; } }
        protected override  ProtoBuf.IExtensible ProtoMessage { get { return Msg.hand_action; } }
        public override ApplicationState RequiredApplicationState { get { return ApplicationState.OnMap; } }

        /// <summary>
        /// The local ActionType is translated to the protocol HandGesture through GetGesture before
        /// it is stored.
        /// </summary>
        public HandAction(ActionType actionType)
        {
            Msg.hand_action = new pHandAction
                {
                    gesture = GetGesture(actionType),
                };
        }
        public HandAction(int itemSlot)
        {
            var action = new pHandAction
            {
                item_slot = itemSlot,
            };
            Msg.hand_action = action;
        }

        public HandAction(pItem item)
        {
            var action = new pHandAction()
            {
                item = item,
            };
            Msg.hand_action = action;
        }

        /// <summary>
        /// Maps the six local action types one to one onto protocol gestures; any value without a
        /// case falls through to CLICK.
        /// </summary>
        private HandGesture GetGesture(ActionType actionType)
        {
            switch (actionType)
            {
                case ActionType.Click:
                    return HandGesture.CLICK;
                case ActionType.HoldStart:
                    return HandGesture.HOLD_START;
                case ActionType.HoldFinish:
                    return HandGesture.HOLD_FINISH;
                case ActionType.StartAiming:
                    return HandGesture.AIMING_START;
                case ActionType.StopAiming:
                    return HandGesture.AIMING_STOP;
                case ActionType.Eat:
                    return HandGesture.EATING;
                default:
                    return HandGesture.CLICK;
            }
        }

        public override string ToString()
        {
            // The item branch is taken only after the pItem constructor; after the gesture and
            // slot constructors, item stays null and the slot format is used.
            if (Msg.hand_action.item != null)
                return string.Format("{0}: [gesture:{1}, item:{2}, metadata:{3}]", ProtoActionType, Msg.hand_action.gesture, Msg.hand_action.item.type, Msg.hand_action.item.metadata);
            return string.Format("{0}: [gesture:{1}, item_slot:{2}]", ProtoActionType, Msg.hand_action.gesture, Msg.hand_action.item_slot);
        }
    }
}
