/*
 * Handles a survival hand action by switching the selected inventory slot when the action
 * specifies one; otherwise the inventory is left unchanged, and Process returns null.
 */
using System.Collections.Generic;
using Planet.Model.Singleplayer.Entity.Player;
using Planet.Service.Network;
using Planet.Tools.Map;
using protocol;

namespace Planet.Service.Singleplayer.ActionProcessor
{
    public class SurvivalHandActionProcessor : CreativeHandActionProcessor
    {
        private readonly ISingleplayerPlayer _singleplayerPlayer;

        public SurvivalHandActionProcessor(
            IProcessEventService processEventService, ISingleplayerPlayerHolder singleplayerPlayerHolder
        ) : base(processEventService)
        {
            _singleplayerPlayer = singleplayerPlayerHolder.Player;
        }

        public override List<Vector2i> Process(ProtoAction action)
        {
            if (action.Msg.hand_action.item_slotSpecified)
                _singleplayerPlayer.SingleplayerInventory.CurrentInventorySlot = (short)action.Msg.hand_action.item_slot;

            return null;
        }
    }
}
