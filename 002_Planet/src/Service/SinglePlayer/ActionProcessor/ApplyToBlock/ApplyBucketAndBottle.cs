/*
 * Handles buckets, glass bottles and potions used on water, lava and cauldrons. TryApply checks
 * the held item and then the target block in a fixed order, and the first matching branch both
 * edits the world through ChangeBlock and swaps the held item through ChangeInventory.
 * ChangeInventory sits last in each condition, so it runs, and changes the inventory, only after
 * the block checks pass. If it finds no room, that branch is skipped and the next else-if is
 * tried. A cauldron's fill level lives in its block metadata, up to 3, while its stored potion
 * type and colour live in its tile entity.
 */
using System.Collections.Generic;
using Planet.Enums;
using Planet.Model.Map;
using Planet.Model.Map.Block;
using Planet.Model.Map.Block.Data;
using Planet.Model.Map.Item;
using Planet.Model.Singleplayer.Entity.Player;
using Planet.Model.Singleplayer.Inventory;
using Planet.Model.Singleplayer.Map;
using Planet.Model.Singleplayer.TileEntity;
using Planet.Service.Network;
using Planet.Service.SinglePlayer;
using Planet.Tools.Map;
using protocol;
using UnityEngine;

namespace Planet.Service.Singleplayer.ActionProcessor.ApplyToBlock
{
    internal class ApplyBucketAndBottle : ApplyToBlock
    {
        private readonly IBlockDecoratorSet _blockSet;
        private readonly ITileEntityService _tileEntityService;

        public ApplyBucketAndBottle(ISingleplayerPutBlockService putBlockService,
            ISingleplayerPlayerHolder singleplayerPlayerHolder,
            IMap map,
            IProcessEventService processEventService,
            IItemStackFactory itemStackFactory,
            IBlockDecoratorSet blockSet,
            ITileEntityService tileEntityService) :
            base(putBlockService, singleplayerPlayerHolder, map, processEventService, itemStackFactory)
        {
            _blockSet = blockSet;
            _tileEntityService = tileEntityService;
        }

        public override bool TryApply(BlockData blockData, Vector3i localPos, Vector2i chunkPosition, out List<Vector2i> changedChunks)
        {
            changedChunks = new List<Vector2i>();
            bool result = false;
            var stack = SingleplayerPlayer.SingleplayerInventory.CurrentItem;

            // Fetched on every use, whatever the block; it is only read in the bottle and potion
            // branches, where it is cast to SingleplayerCauldronTileEntity.
            var cauldron = _tileEntityService.Get(chunkPosition, localPos);

            // An empty bucket fills from water, still water or a full cauldron (level 3). Water
            // blocks are removed, since id 0 goes to RemoveBlockData, while the cauldron stays in
            // place at level 0.
            if (stack.Item.Id == (short) ItemIdsEnum.Bucket && (blockData.Id == (byte) BlockIdsEnum.Water || blockData.Id == (byte) BlockIdsEnum.WaterStill ||
                                                                (blockData.Id == (byte) BlockIdsEnum.Cauldron && blockData.Metadata == 3))
                                                            && ChangeInventory((short) ItemIdsEnum.WaterBucket))
            {
                //water
                ChangeBlock(localPos, chunkPosition, blockData.Id == (byte) BlockIdsEnum.Cauldron ? (byte) BlockIdsEnum.Cauldron : (byte) 0);
                changedChunks.Add(chunkPosition);
                result = true;
            }
            else if (stack.Item.Id == (short) ItemIdsEnum.Bucket && (blockData.Id == (byte) BlockIdsEnum.Lava || blockData.Id == (byte) BlockIdsEnum.LavaStill)
                                                                 && ChangeInventory((short) ItemIdsEnum.LavaBucket))
            {
                //lava
                ChangeBlock(localPos, chunkPosition, 0);
                changedChunks.Add(chunkPosition);
                result = true;
            }
            else if (stack.Item.Id == (short) ItemIdsEnum.LavaBucket && ChangeInventory((short) ItemIdsEnum.Bucket))
            {
                //lava
                PutBlockService.CreateDroppableItemFromBlock(chunkPosition.ToWorldPosition(localPos), _blockSet[blockData.Id]);
                ChangeBlock(localPos, chunkPosition, (byte) BlockIdsEnum.Lava);
                changedChunks.Add(chunkPosition);
                result = true;
            }
            else if (stack.Item.Id == (short) ItemIdsEnum.WaterBucket)
            {
                // A water bucket fills only an empty cauldron, straight to level 3. A cauldron at
                // any other level leaves the use unhandled, and any other block is dropped and
                // replaced with water.
                if (blockData.Id == (byte) BlockIdsEnum.Cauldron && blockData.Metadata == 0 && ChangeInventory((short) ItemIdsEnum.Bucket))
                {
                    ChangeBlock(localPos, chunkPosition, (byte) BlockIdsEnum.Cauldron, 3);
                    changedChunks.Add(chunkPosition);
                    result = true;
                }
                else if (blockData.Id != (byte) BlockIdsEnum.Cauldron && ChangeInventory((short) ItemIdsEnum.Bucket))
                {
                    PutBlockService.CreateDroppableItemFromBlock(chunkPosition.ToWorldPosition(localPos), _blockSet[blockData.Id]);
                    ChangeBlock(localPos, chunkPosition, (byte) BlockIdsEnum.Water);
                    changedChunks.Add(chunkPosition);
                    result = true;
                }
            }
            else if (stack.Item.Id == (short) ItemIdsEnum.GlassBottle)
            {
                // The bottle takes the cauldron's stored potion type (the tile entity's Metadata)
                // as the new potion's damage and lowers the level by one. For example, level 1
                // becomes 0, and at that point the colour is reset.
                if (blockData.Id == (byte) BlockIdsEnum.Cauldron && blockData.Metadata != 0
                                                                 && ChangeInventory((short) ItemIdsEnum.PotionItem, (cauldron as SingleplayerCauldronTileEntity).Metadata))
                {
                    var newData = blockData.Metadata - 1;
                    ChangeBlock(localPos, chunkPosition, (byte) BlockIdsEnum.Cauldron, newData);
                    if (newData == 0)
                    {
                        (cauldron as SingleplayerCauldronTileEntity)?.ResetColor();
                    }

                    changedChunks.Add(chunkPosition);
                    result = true;
                }
                else if ((blockData.Id == (byte) BlockIdsEnum.Water || blockData.Id == (byte) BlockIdsEnum.WaterStill) && ChangeInventory((short) ItemIdsEnum.PotionItem))
                {
                    result = true;
                }
            }
            else if (stack.Item.Id == (short) ItemIdsEnum.PotionItem && blockData.Id == (byte) BlockIdsEnum.Cauldron)
            {
                // A potion can go into a cauldron that is empty or already holds the same potion
                // type, as long as the level is below 3.
                if ((cauldron as SingleplayerCauldronTileEntity).Metadata == stack.ItemDamage || blockData.Metadata == 0)
                {
                    if (blockData.Metadata < 3)
                    {
                        // Damage 0 or an empty cauldron takes the default water colour; otherwise
                        // the colour comes from PotionHelper.InfoPotionColors, indexed by the
                        // potion's damage.
                        var newData = stack.ItemDamage == 0 || blockData.Metadata == 0
                            ? BlockColors.PackColor(BlockColors.DefaultCauldronWaterColor)
                            : BlockColors.PackColor(Planet.Model.Map.Item.Data.PotionHelper.InfoPotionColors[stack.ItemDamage]);

                        (cauldron as SingleplayerCauldronTileEntity).ChangeData(stack.ItemDamage, newData);
                        ChangeBlock(localPos, chunkPosition, (byte) BlockIdsEnum.Cauldron, blockData.Metadata + 1);


                        changedChunks.Add(chunkPosition);
                        ChangeInventory((short) ItemIdsEnum.GlassBottle);
                        result = true;
                    }
                }


                // Runs after the block above and reads the tile entity again. When the stored type
                // differs from the held potion, the cauldron is set back to level 0 with its
                // colour reset, and the potion still becomes a glass bottle.
                if ((cauldron as SingleplayerCauldronTileEntity).Metadata != stack.ItemDamage)
                {
                    (cauldron as SingleplayerCauldronTileEntity).ResetColor();
                    ChangeBlock(localPos, chunkPosition, (byte) BlockIdsEnum.Cauldron);


                    changedChunks.Add(chunkPosition);
                    ChangeInventory((short) ItemIdsEnum.GlassBottle);
                    result = true;
                }
            }

            return result;
        }

        /// <summary>
        /// Id 0 means removal; any other id is written with the given metadata, which defaults to
        /// 0. Either way, the position is then passed to AddBlockWithTick.
        /// </summary>
        private void ChangeBlock(Vector3i localPos, Vector2i chunkPosition, byte newBlockId, int metadata = 0)
        {
            var pos = chunkPosition.ToWorldPosition(localPos);
            if (newBlockId != 0)
                PutBlockService.PutBlockData(newBlockId, (byte) metadata, pos, true);
            else PutBlockService.RemoveBlockData(pos, true);
            PutBlockService.AddBlockWithTick(pos);
        }

        /// <summary>
        /// Builds a one-item stack of the new id and metadata. It goes ahead when the inventory has
        /// a slot for that stack or the held stack has exactly one item, since that slot frees up
        /// once it is decreased. Otherwise it returns false and leaves the inventory untouched.
        /// </summary>
        private bool ChangeInventory(short blockId, int metadata = 0)
        {
            var result = false;
            var inventory = SingleplayerPlayer.SingleplayerInventory;
            var currentStack = inventory.CurrentItem;
            var newStack = ItemStackFactory.CreateItemStack(blockId, 1, metadata);
            if (inventory.FirstAvailableStackIndex(newStack) != -1 || currentStack.StackSize == 1)
            {
                // The held item is removed before the new one is added, which the StackSize of 1
                // case above depends on.
                inventory.DecreaseCurrentItemCount(1);
                inventory.AddItemStack(newStack, 1);
                var mainInventory = inventory.MainInventory;


                // Sends one update event per main inventory slot, since the added item may land in
                // any slot.
                for (var i = 0; i < mainInventory.Length; i++)
                {
                    var stack = mainInventory[i];
                    ProcessEventService.ProcessInventoryUpdatedEvent(new List<int> {i}, new List<pItemStack> {EventServiceFactory.CreatePItemStack(stack)}, false);
                }

                result = true;
            }

            return result;
        }
    }
}
