/*
 * Builds a request to drop a number of items from an inventory slot and stores it in
 * Msg.drop_item_action. The action is logged and is only valid while the player is on the map
 * (OnMap state).
 */
using Planet.Enums;
using Planet.Model.Network.Protobuf.Elements;
using UnityEngine;
using protocol;

namespace Planet.Model.Network.Protobuf.Action
{
    public class DropItemAction : ProtoAction
    {
        /// <summary>
        /// slot and count are copied as given, with no range check on either value.
        /// </summary>
        public DropItemAction(int slot, int count)
        {
            var dropItemRequest = new pDropItemAction
            {
                count = count,
                slot = slot,
            };
            Msg.drop_item_action = dropItemRequest;
        }

        public override bool Logging
        {
            get { return true; }
        }

        public override pMessage.Type ProtoActionType { get { return pMessage.Type.DROP_ITEM_ACTION; } }
        protected override ProtoBuf.IExtensible ProtoMessage { get { return Msg.drop_item_action; } }
        public override ApplicationState RequiredApplicationState { get { return ApplicationState.OnMap; } }

        public override string ToString()
        {
            return string.Format("{0} [count: {1}, slot: {2}]", ProtoMessage, Msg.drop_item_action.count, Msg.drop_item_action.slot);
        }
    }
}
