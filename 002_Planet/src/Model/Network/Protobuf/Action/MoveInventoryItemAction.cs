/*
 * Holds two item-transfer requests, both of which require OnMap. MoveInventoryItemAction moves
 * items between the player inventory and the inventory of a block on the map; the block is located
 * by chunk and by its position packed through TDLBlockParser.PackPos. MovePrivateChestItemAction
 * does the same for the private chest and needs no location. Both take the direction as a flag and
 * an optional target slot.
 */
using Planet.Enums;
using Planet.Model.Network.Protobuf.Elements;
using protocol;
using Planet.Tools.Map;
using UnityEngine;

namespace Planet.Model.Network.Protobuf.Action
{
    public class MoveInventoryItemAction : ProtoAction
    {
        /// <summary>
        /// itemId is sent as item_type, and toPlayerInventory sets the direction. targetSlot
        /// defaults to -1, which stands for no explicit target slot.
        /// </summary>
        public MoveInventoryItemAction(Vector2i chunkPosition, Vector3i blockPosition, int sourceSlot, int itemId, int count, bool toPlayerInventory, int targetSlot = -1)
        {
            var moveInventoryItemAction = new pMoveInventoryItemAction
            {
                chunk_position = new pChunkPosition
                {
                    x = chunkPosition.X,
                    z = chunkPosition.Z
                },
                block_index = TDLBlockParser.PackPos(blockPosition),
                source_slot = sourceSlot,
                count = count,
                item_type = itemId,
                to_player_inventory = toPlayerInventory,
            };
            // Only a real slot is assigned, so with -1 the target_slot field stays unset in the
            // message, whether the caller passed -1 or relied on the default.
            if(targetSlot != -1)
            {
                moveInventoryItemAction.target_slot = targetSlot;
            }
            Msg.move_inventory_item_action = moveInventoryItemAction;
        }

        public override bool Logging { get { return true; } }

        public override pMessage.Type ProtoActionType { get { return pMessage.Type.MOVE_INVENTORY_ITEM_ACTION; } }
        protected override ProtoBuf.IExtensible ProtoMessage { get { return Msg.move_inventory_item_action; } }
        public override ApplicationState RequiredApplicationState { get { return ApplicationState.OnMap; } }

        public override string ToString()
        {
            var action = Msg.move_inventory_item_action;
            return string.Format("{0}: [item_type: {1}, count: {2}, source_slot: {3}]", ProtoActionType, action.item_type, action.count, action.source_slot);
        }
    }

    /// <summary>
    /// The same transfer without chunk or block fields; unlike the class above, it keeps the
    /// default logging setting.
    /// </summary>
    public class MovePrivateChestItemAction : ProtoAction
    {
        public MovePrivateChestItemAction(int sourceSlot, int itemId, int count, bool toPlayerInventory, int targetSlot = -1)
        {
            var movePrivateChestItemAction = new pMovePrivateChestItemAction
            {
                source_slot = sourceSlot,
                count = count,
                item_type = itemId,
                to_player_inventory = toPlayerInventory,
            };
            // Uses the same -1 marker as above: for example, targetSlot 3 sends 3, while the
            // default sends no target_slot at all.
            if (targetSlot != -1)
            {
                movePrivateChestItemAction.target_slot = targetSlot;
            }
            Msg.move_private_chest_item_action = movePrivateChestItemAction;
        }

        public override pMessage.Type ProtoActionType { get { return pMessage.Type.MOVE_PRIVATE_CHEST_ITEM_ACTION; } }
        protected override ProtoBuf.IExtensible ProtoMessage { get { return Msg.move_private_chest_item_action; } }
        public override ApplicationState RequiredApplicationState { get { return ApplicationState.OnMap; } }

        public override string ToString()
        {
            var action = Msg.move_private_chest_item_action;
            return string.Format("{0}: [item_type: {1}, count: {2}, source_slot: {3}]", ProtoActionType, action.item_type, action.count, action.source_slot);
        }
    }
}
