/*
 * Cuts lianas with shears. When shears are held, they lose one durability and the slot update is
 * sent first, whatever the target. A liana whose metadata has the Up flag but not yet the Broken
 * flag gets Broken added; any other target returns false. changedChunks stays empty in every case.
 */
using System.Collections.Generic;
using Planet.Enums;
using Planet.Model.Map;
using Planet.Model.Map.Block;
using Planet.Model.Map.Item;
using Planet.Model.Singleplayer.Entity.Player;
using Planet.Service.Network;
using Planet.Service.SinglePlayer;
using Planet.Tools;
using Planet.Tools.Map;
using protocol;

namespace Planet.Service.Singleplayer.ActionProcessor.ApplyToBlock
{
    internal class ApplyShears : ApplyToBlock
    {
        public ApplyShears(ISingleplayerPutBlockService putBlockService, ISingleplayerPlayerHolder singleplayerPlayerHolder, IMap map, IProcessEventService processEventService, IItemStackFactory itemStackFactory) : base(putBlockService, singleplayerPlayerHolder, map, processEventService, itemStackFactory)
        {
        }

        public override bool TryApply(BlockData blockData, Vector3i localPos, Vector2i chunkPosition, out List<Vector2i> changedChunks)
        {
            bool result = false;
            changedChunks = new List<Vector2i>();
            if (SingleplayerPlayer.SingleplayerInventory.CurrentItem.Item.Id == (short) ItemIdsEnum.Shears)
            {
                var item = SingleplayerPlayer.SingleplayerInventory.CurrentItem;
                item.DamageItem(1);
                var removeItem = item.NeedToRemove;
                ProcessEventService.ProcessInventoryUpdatedEvent(new List<int> {SingleplayerPlayer.SingleplayerInventory.CurrentInventorySlot}, new List<pItemStack> {EventServiceFactory.CreatePItemStack(item)}, removeItem);
                var worldPos = chunkPosition.ToWorldPosition(localPos);
                if (blockData.Id == (byte) BlockIdsEnum.Liana)
                {
                    // Both flags are tested by masking, so the other direction bits do not affect
                    // the check.
                    if ((blockData.Metadata & (byte) LianaDirection.Up) == (byte) LianaDirection.Up
                        && (blockData.Metadata & (byte) LianaDirection.Broken) != (byte) LianaDirection.Broken)
                    {
                        // OR sets the Broken bit and keeps every other bit, so the liana's
                        // directions are preserved.
                        var metadata = (byte) (blockData.Metadata | (int) LianaDirection.Broken);
                        PutBlockService.PutDynamicBlockData(blockData.Id, metadata, worldPos);
                        result = true;
                    }
                }
            }
            else
            {
                // Only logs: no item or block is changed, and the result is false.
                SLogger.LogError(SLogger.LogComponents.Blocks, $"Trying to use {nameof(ApplyShears)} with no ShearsId in hands. This shouldn't happen" );
            }

            return result;
        }
    }
}
