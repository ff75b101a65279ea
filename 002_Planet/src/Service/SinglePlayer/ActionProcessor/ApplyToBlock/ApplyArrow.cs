/*
 * Handles using item id 262 on block id 118 whose SingleplayerCauldronTileEntity has metadata
 * above zero. A batch of held items is replaced by the same number of items that carry the tile
 * entity's metadata, and the block's metadata drops. TryApply works out the batch size and the new
 * block metadata before checking anything. ChangeInventory then performs the swap and reports
 * success, and only after that does ChangeBlock rewrite the block.
 */
using System.Collections.Generic;
using Planet.Model.Map;
using Planet.Model.Map.Block;
using Planet.Model.Map.Item;
using Planet.Model.Singleplayer.Entity.Player;
using Planet.Model.Singleplayer.Inventory;
using Planet.Model.Singleplayer.TileEntity;
using Planet.Service.Network;
using Planet.Service.SinglePlayer;
using Planet.Tools.Map;
using protocol;

namespace Planet.Service.Singleplayer.ActionProcessor.ApplyToBlock
{
    public class ApplyArrow : ApplyToBlock
    {
        /// <summary>
        /// Largest batch converted per use, unless the block metadata is 3.
        /// </summary>
        private const int CountArrowToPotion = 16;
        private readonly ITileEntityService _tileEntityService;

        public ApplyArrow(ISingleplayerPutBlockService putBlockService,
            ISingleplayerPlayerHolder singleplayerPlayerHolder, IMap map,
            IProcessEventService processEventService, IItemStackFactory itemStackFactory,
            ITileEntityService tileEntityService) : base(
            putBlockService, singleplayerPlayerHolder,
            map, processEventService, itemStackFactory
        )
        {
            _tileEntityService = tileEntityService;
        }

        public override bool TryApply(BlockData blockData, Vector3i localPos, Vector2i chunkPosition,
            out List<Vector2i> changedChunks)
        {
            var result = false;
            var currentItem = SingleplayerPlayer.SingleplayerInventory.CurrentItem;
            changedChunks = new List<Vector2i>();

            // Read before the checks; it may be null or another tile entity type, which the
            // is-check below rejects.
            var entity = _tileEntityService.Get(chunkPosition, localPos);
            // Metadata 3 converts the whole held stack, and any other value at most 16: a stack of
            // 40 at metadata 2 converts 16.
            var size = blockData.Metadata != 3 ? UnityEngine.MathU.Min(currentItem.StackSize, CountArrowToPotion) : currentItem.StackSize;
            // Metadata 3 drops straight to 0, and other values fall by one, e.g. 2 becomes 1.
            var blockMetadata = blockData.Metadata != 3 ? blockData.Metadata - 1 : 0;
            // The cast runs only once a cauldron tile entity is confirmed; the inventory is changed during the
            // condition, before the block is updated.
            if (currentItem.Item.Id == 262 && blockData.Id == 118 && entity is SingleplayerCauldronTileEntity &&
                ((SingleplayerCauldronTileEntity)entity).Metadata > 0 && blockData.Metadata > 0 &&
                ChangeInventory(262, (byte)size, ((SingleplayerCauldronTileEntity)entity).Metadata))
            {
                // Only 118 is passed here, so the put branch of ChangeBlock is taken.
                ChangeBlock(localPos, chunkPosition, 118, blockMetadata);
                changedChunks.Add(chunkPosition);
                result = true;
            }

            return result;
        }

        private void ChangeBlock(Vector3i localPos, Vector2i chunkPosition, byte newBlockId, int metadata = 0)
        {
            var worldPosition = Chunk.ToWorldPosition(chunkPosition, localPos);
            
            // Block id 0 removes the block data instead of writing id 0.
            if(newBlockId != 0)
                PutBlockService.PutBlockData(newBlockId, (byte)metadata, worldPosition);
            else
                PutBlockService.RemoveBlockData(worldPosition);
        }

        private bool ChangeInventory(int blockId, byte size, int metadata = 0)
        {
            var result = false;
            var inventory = SingleplayerPlayer.SingleplayerInventory;
            var currentItem = inventory.CurrentItem;

            var newItemStack = ItemStackFactory.CreateItemStack(blockId, size, metadata);
            var availableIndex = inventory.FirstAvailableStackIndex(newItemStack);
            // Proceeds when some slot can take the new stack, or when the batch is the whole held
            // stack so removing it frees a slot.
            if (availableIndex != -1 || size == currentItem.StackSize)
            {
                inventory.DecreaseCurrentItemCount(size);
                inventory.AddItemStack(newItemStack, size);

                // An update event goes out for each main slot separately.
                for (var i = 0; i < inventory.MainInventory.Length; i++)
                {
                    var newItem = inventory.MainInventory[i];
                    ProcessEventService.ProcessInventoryUpdatedEvent(
                        new List<int> { i }, new List<pItemStack> { EventServiceFactory.CreatePItemStack(newItem) }
                    );
                }

                // A false return stops TryApply before the block is changed.
                result = true;
            }
            

            return result;
        }
    }
}
