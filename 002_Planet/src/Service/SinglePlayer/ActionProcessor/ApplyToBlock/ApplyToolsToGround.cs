/*
 * Turns a block into farmland or a path when a hoe or shovel is used on it. GetBlockType maps the
 * held item id to the new block id, with 0 meaning the item is not one of these tools. For a tool,
 * it takes one damage and its slot update is sent. The block is then replaced with the new id,
 * keeping its metadata, and the position is passed to AddBlockWithTick. Which block was clicked is
 * never checked.
 */
using System.Collections.Generic;
using Planet.Enums;
using Planet.Model.Map;
using Planet.Model.Map.Block;
using Planet.Model.Map.Item;
using Planet.Model.Singleplayer.Entity.Player;
using Planet.Service.Network;
using Planet.Service.SinglePlayer;
using Planet.Tools.Map;
using protocol;

namespace Planet.Service.Singleplayer.ActionProcessor.ApplyToBlock
{
    internal class ApplyToolsToGround : ApplyToBlock
    {
        /// <summary>
        /// Durability cost per use, not an item id.
        /// </summary>
        private const short ItemDamage = 1;

        public ApplyToolsToGround(ISingleplayerPutBlockService putBlockService,
            ISingleplayerPlayerHolder singleplayerPlayerHolder, IMap map,
            IProcessEventService processEventService, IItemStackFactory itemStackFactory) : base(putBlockService, singleplayerPlayerHolder, map, processEventService, itemStackFactory)
        {
        }

        public override bool TryApply(BlockData blockData, Vector3i localPos, Vector2i chunkPosition, out List<Vector2i> changedChunks)
        {
            changedChunks = new List<Vector2i>();
            var stack = SingleplayerPlayer.SingleplayerInventory.CurrentItem;
            var blockType = GetBlockType(stack.Item.Id);
            // 0 is never returned as a new block, so it marks an unrecognised item and leaves
            // everything unchanged.
            if (blockType == 0) return false;
            {
                stack.DamageItem(ItemDamage);
                var removeItem = stack.NeedToRemove;
                ProcessEventService.ProcessInventoryUpdatedEvent(new List<int> {SingleplayerPlayer.SingleplayerInventory.CurrentInventorySlot}, new List<pItemStack> {EventServiceFactory.CreatePItemStack(stack)}, removeItem);
                var pos = chunkPosition.ToWorldPosition(localPos);
                // The target's metadata is carried over to the new block.
                PutBlockService.PutBlockData(blockType, blockData.Metadata, pos);
                PutBlockService.AddBlockWithTick(pos);
                changedChunks.Add(chunkPosition);
                return true;
            }
        }

        /// <summary>
        /// The five hoe ids map to FarmlandWetted and the five shovel ids to DirtPath; every other
        /// id gives 0.
        /// </summary>
        private byte GetBlockType(short itemId)
        {
            switch (itemId)
            {
                case (short) ToolId.WoodenHoe:
                case (short) ToolId.StoneHoe:
                case (short) ToolId.IronHoe:
                case (short) ToolId.DiamondHoe:
                case (short) ToolId.GoldHoe:
                {
                    return (byte) BlockIdsEnum.FarmlandWetted;
                }
                case (short) ToolId.WoodenShovel:
                case (short) ToolId.StoneShovel:
                case (short) ToolId.IronShovel:
                case (short) ToolId.DiamondShovel:
                case (short) ToolId.GoldShovel:
                {
                    return (byte) BlockIdsEnum.DirtPath;
                }
                default:
                {
                    return 0;
                }
            }
        }
    }
}
