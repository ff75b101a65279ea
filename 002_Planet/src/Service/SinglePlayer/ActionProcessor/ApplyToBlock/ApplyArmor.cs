/*
 * Handles using a leather armor item on block id 118 whose metadata is above zero. TryApply checks
 * the held item and the block, then reads the tile entity at the position as a
 * SingleplayerCauldronTileEntity to get its colour. It writes the block back with metadata one
 * lower, and ChangeInventory swaps one held item for a single copy that carries the resulting
 * colour. Inventory changes are pushed out through ProcessEventService one slot at a time.
 */
using System.Collections.Generic;
using Planet.Model.Map;
using Planet.Model.Map.Block;
using Planet.Model.Map.Item;
using Planet.Model.Map.Item.Data;
using Planet.Model.Singleplayer.Entity.Player;
using Planet.Model.Singleplayer.Inventory;
using Planet.Model.Singleplayer.TileEntity;
using Planet.Service.Network;
using Planet.Service.SinglePlayer;
using Planet.Tools.Map;
using protocol;
using UnityEngine;

namespace Planet.Service.Singleplayer.ActionProcessor.ApplyToBlock
{
    internal class ApplyArmor : ApplyToBlock
    {
        private readonly ITileEntityService _tileEntityService;

        public ApplyArmor(ISingleplayerPutBlockService putBlockService,
            ISingleplayerPlayerHolder singleplayerPlayerHolder, IMap map,
            IProcessEventService processEventService, IItemStackFactory itemStackFactory,
            ITileEntityService tileEntityService
        ) : base(
            putBlockService, singleplayerPlayerHolder,
            map, processEventService, itemStackFactory
        )
        {
            _tileEntityService = tileEntityService;
        }

        /// <summary>
        /// Returns true whenever the item and block match, even when ChangeInventory finds no room;
        /// changedChunks holds the chunk only when the block was rewritten.
        /// </summary>
        public override bool TryApply(BlockData blockData, Vector3i localPos, Vector2i chunkPosition,
            out List<Vector2i> changedChunks)
        {
            var result = false;
            var currentItem = SingleplayerPlayer.SingleplayerInventory.CurrentItem;
            changedChunks = new List<Vector2i>();

            var itemArmor = currentItem.Item as ItemArmor;
            if (itemArmor != null && itemArmor.Material == ArmorMaterial.Leather &&
                blockData.Id == 118 && blockData.Metadata > 0)
            {
                var entity = (SingleplayerCauldronTileEntity)_tileEntityService.Get(chunkPosition, localPos);
                var entityRGB = entity.RGB;

                // Each use lowers the block metadata by one: metadata 3 becomes 2, and metadata 1
                // becomes 0, which also resets the tile entity colour.
                var metadata = blockData.Metadata - 1;

                // When the tile entity already has a colour, the local entityRGB becomes its mix
                // with the item's colour, with a null item colour treated as 0; with no stored
                // colour, entityRGB stays 0.
                if (metadata == 0) entity.ResetColor();
                else if (entityRGB != 0) entityRGB = entity.ColorMix(currentItem.RGB ?? 0);

                //check zero, because int? can be 0
                if (entityRGB != 0 || currentItem.RGB != null && currentItem.RGB != 0)
                {
                    // The block is rewritten only when some colour is involved, so an uncoloured
                    // item on an uncoloured entity leaves the block as it is.
                    ChangeBlock(localPos, chunkPosition, 118, metadata);

                    changedChunks.Add(chunkPosition);
                }

                // The item id and damage are kept; only the colour changes to entityRGB, which may
                // be 0.
                ChangeInventory(currentItem.Item.Id, currentItem.ItemDamage, entityRGB);

                result = true;
            }

            return result;
        }

        private void ChangeBlock(Vector3i localPos, Vector2i chunkPosition, byte newBlockId, int metadata = 0)
        {
            var worldPosition = Chunk.ToWorldPosition(chunkPosition, localPos);
            PutBlockService.PutBlockData(newBlockId, (byte)metadata, worldPosition);
        }

        private void ChangeInventory(int blockId, int metadata = 0, int rgb = 0)
        {
            var inventory = SingleplayerPlayer.SingleplayerInventory;
            var currentItem = inventory.CurrentItem;

            // One item with the given id, damage and colour; the blockId parameter receives an
            // item id here.
            var newItemStack = ItemStackFactory.CreateItemStack(blockId, 1, metadata, rgb);
            var availableIndex = inventory.FirstAvailableStackIndex(newItemStack);
            // Proceeds when a slot can take the new stack, or when the held stack has exactly one
            // item, since removing it frees its slot for the replacement.
            if (availableIndex != -1 || currentItem.StackSize == 1)
            {
                // Removing before adding lets the freed slot be reused.
                inventory.DecreaseCurrentItemCount(1);
                inventory.AddItemStack(newItemStack, 1);

                // Every main inventory slot gets its own update event, whether it changed or not.
                for (var i = 0; i < inventory.MainInventory.Length; i++)
                {
                    var newItem = inventory.MainInventory[i];
                    ProcessEventService.ProcessInventoryUpdatedEvent(
                        new List<int> { i }, new List<pItemStack> { EventServiceFactory.CreatePItemStack(newItem) }
                    );
                }
            }
        }
    }
}
