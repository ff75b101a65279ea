/*
 * Adds survival rules to placing and removing blocks. After the base handling, a main-thread task
 * runs: when the block was removed (item id 0) it creates drops and wears the held item, and when
 * a block was placed it takes one item or one use from the held stack. Drops come from the removed
 * block's harvest result, from neighbours that react to its removal, and from the inventory of any
 * tile entity there, which is then removed. Inventory changes are sent per slot through
 * ProcessEventService.
 */
using System.Collections.Generic;
using Planet.Controller;
using Planet.Enums.Thread;
using Planet.Model.Entity;
using Planet.Model.Map;
using Planet.Model.Map.Block;
using Planet.Model.Map.Item;
using Planet.Model.Singleplayer.Entity.Player;
using Planet.Model.Singleplayer.Inventory;
using Planet.Model.Singleplayer.Map;
using Planet.Model.Singleplayer.TileEntity;
using Planet.Service.Network;
using Planet.Service.SinglePlayer;
using Planet.Service.Singleplayer.Physics;
using Planet.Tools.Map;
using protocol;
using UnityEngine;
using Map_Chunk = Planet.Model.Map.Chunk;

namespace Planet.Service.Singleplayer.ActionProcessor
{
    public class SurvivalPutBlockProcess : CreativePutBlockProcess
    {
        private readonly IBlockDecoratorSet _blockDecoratorSet;
        private readonly IEntityPhysicsService _entityPhysicsService;
        private readonly IItemStackFactory _itemStackFactory;
        private readonly ISingleplayerPlayer _singleplayerPlayer;
        private readonly ITileEntityService _tileEntityService;

        public SurvivalPutBlockProcess(
            ISingleplayerPlayerHolder singleplayerPlayerHolder,
            IProcessEventService processEventService, ISingleplayerPutBlockService putBlockService,
            IBlockDecoratorSet blockDecoratorSet,
            IItemStackFactory itemStackFactory,
            IMap map, IThreadController threadController,
            ITileEntityService tileEntityService,
            IEntityPhysicsService entityPhysicsService
        ) : base(
            processEventService, putBlockService,
            map, threadController
        )
        {
            _blockDecoratorSet = blockDecoratorSet;
            _itemStackFactory = itemStackFactory;
            _tileEntityService = tileEntityService;
            _entityPhysicsService = entityPhysicsService;
            _singleplayerPlayer = singleplayerPlayerHolder.Player;
        }

        protected override void Process(byte itemId, Vector2i chunkPos, Vector3i localPos, pBlockEntity blockEntity)
        {
            // The base runs first; the block data is read afterwards and captured by the task, so
            // the task uses this snapshot rather than the map at run time.
            base.Process(itemId, chunkPos, localPos, blockEntity);

            var worldPos = Map_Chunk.ToWorldPosition(chunkPos, localPos);
            var blockData = Map.GetBlockData(worldPos);
            ThreadController.AddTaskToMainThread(
                () =>
                {
                    // The task does nothing if the process is no longer initialized when it runs.
                    if (!Initialized) return;

                    if (itemId == 0)
                    {
                        CheckDrops(chunkPos, localPos, blockData);
                        DamageSelectedItem(blockData.Id);
                    }
                    else
                    {
                        UpdateInventoryAfterPutBlock();
                    }
                },
                false, TaskType.RebuildMap
            );
        }

        #region Drop block

        private void CheckDrops(Vector2i chunkPos, Vector3i localPos, BlockData blockData)
        {
            var position = Map_Chunk.ToWorldPosition(chunkPos, localPos);
            var unityPosition = (Vector3)position;

            var blockDecorator = _blockDecoratorSet[blockData.Id];
            // A map entity is created from the removed block's decorator before any drops.
            _entityPhysicsService.CreateMapEntityFromBlock(blockDecorator, unityPosition);

            TryToHarvestBlock(blockDecorator, position, blockData.Metadata);
            CreateDropFromNeighborBlocks(position);
            CreateDropFromTileEntiy(chunkPos, localPos);
        }

        private void CreateDropFromNeighborBlocks(Vector3i position)
        {
            // The neighbour in each Vector3i direction is asked what it drops now that the block
            // is gone; GetDropBlocksAfterNeighborRemove receives the removed position, not the
            // neighbour's.
            for (int i = 0, length = Vector3i.Directions.Length; i < length; i++)
            {
                var direction = Vector3i.Directions[i];

                var neighborPosition = position + direction;
                var blockData = Map.GetBlockData(neighborPosition);
                var blockDecorator = _blockDecoratorSet[blockData.Id];

                // A null decorator or a null result means that neighbour drops nothing.
                var items = blockDecorator?.GetDropBlocksAfterNeighborRemove(Map, position, direction);
                if (items == null) continue;

                var entity = _entityPhysicsService.CreateDroppableItem(
                    _itemStackFactory.CreateItemStack(items),
                    neighborPosition, 0
                );
                // A random yaw of 0 to 359 whole degrees and a horizontal push of 0.1 to 0.3 along
                // it scatter the drop.
                var rotation = Quaternion.Euler(0, Random.Range(0, 360), 0);
                entity.AddVelocity(rotation * (Vector3.forward * Random.Range(0.1f, 0.3f)));
            }
        }

        private void CreateDropFromTileEntiy(Vector2i chunkPos, Vector3i localPos)
        {
            var position = (Vector3)Map_Chunk.ToWorldPosition(chunkPos, localPos);
            var entity = _tileEntityService.Get(chunkPos, localPos);
            // Without a tile entity nothing is dropped or removed.
            if (entity != null)
            {
                if (entity.HasInventory)
                {
                    foreach (var stack in entity.Inventory)
                    {
                        // Empty stacks are skipped; each other stack drops at the block position
                        // with the same random scatter as the neighbour drops.
                        if (stack.IsEmpty) continue;
                        var droppableEntity = PutBlockService.CreateDroppableItem(position, stack);
                        var rotation = Quaternion.Euler(0, Random.Range(0, 360), 0);
                        droppableEntity.AddVelocity(rotation * (Vector3.forward * Random.Range(0.1f, 0.3f)));
                    }
                }

                // The tile entity is removed whether or not it had an inventory.
                _tileEntityService.Remove(chunkPos, localPos);
            }
        }

        #endregion

        private void DamageSelectedItem(byte removedBlockId)
        {
            var inventory = _singleplayerPlayer.SingleplayerInventory;

            var currentItem = inventory.CurrentItem;
            // Nothing is sent for an empty hand, or when OnBlockDestroyed reports no change.
            if (currentItem.IsEmpty || !currentItem.OnBlockDestroyed(Map, removedBlockId)) return;
            // A stack marked for removal is reported as id 0, damage 0 and size 0, with the
            // removal flag passed along.
            var id = !currentItem.NeedToRemove ? currentItem.Item.Id : 0;
            var damage = !currentItem.NeedToRemove ? currentItem.ItemDamage : 0;
            var size = !currentItem.NeedToRemove ? currentItem.StackSize : 0;

            ProcessEventService.ProcessInventoryUpdatedEvent(
                new List<int> { inventory.CurrentInventorySlot },
                new List<pItemStack> { EventServiceFactory.CreatePItemStack(id, damage, size) },
                currentItem.NeedToRemove
            );
        }

        private void TryToHarvestBlock(BlockDecorator blockDecorator, Vector3i position, byte metadata)
        {
            var inventory = _singleplayerPlayer.SingleplayerInventory;
            // Without a held item able to harvest the block, no drops are made.
            if (!inventory.CanHarvestBlock(blockDecorator.Block)) return;
            // An empty hand gets the plain drops for the metadata; otherwise HarvestBlock decides,
            // using the held item id.
            var items = inventory.CurrentItem.IsEmpty ? blockDecorator.GetDropBlocks(metadata)
                : blockDecorator.HarvestBlock(position, metadata, inventory.CurrentItem.Item.Id);

            for (var i = 0; i < items.Count; i++)
            {
                // Each drop's size is cast to byte.
                PutBlockService.CreateDroppableItem(
                    position, items[i].item.type, (byte)items[i].size,
                    items[i].item.metadata
                );
            }
        }

        private void UpdateInventoryAfterPutBlock()
        {
            var currentItemStack = _singleplayerPlayer.SingleplayerInventory.CurrentItem;
            // A decorator for the held item's BlockId marks a placed block; null marks an item
            // that is worn through durability instead.
            var blockDecorator = currentItemStack.IsEmpty ? null : _blockDecoratorSet[currentItemStack.Item.BlockId];

            var size = 0;
            var durability = 0;
            if (blockDecorator != null)
            {
                // Placing a block uses one item: a stack of 5 leaves 4.
                size = currentItemStack.StackSize - 1;
            }
            else if (!currentItemStack.IsEmpty)
            {
                size = currentItemStack.StackSize;
                // Non-block items gain one damage per use: damage 4 becomes 5.
                durability = currentItemStack.ItemDamage + 1;
            }

            var slots = _singleplayerPlayer.SingleplayerInventory.MainInventory;
            var slotIndex = _singleplayerPlayer.SingleplayerInventory.CurrentInventorySlot;

            if (blockDecorator != null)
            {
                // A stack of 1 empties the slot; larger stacks lose one.
                if (size == 0) slots[slotIndex] = ItemStack.Empty;
                else slots[slotIndex].DecreaseItemCount(1);
            }
            else if (currentItemStack.IsEmpty || durability >= currentItemStack.MaxDurability)
            {
                // The slot empties when damage reaches MaxDurability, e.g. 5 of 5, and the event
                // then reports an empty stack.
                slots[slotIndex] = ItemStack.Empty;
                size = 0;
                durability = 0;
            }
            else
            {
                // Otherwise the slot gets a new stack with the same id and size and the raised
                // damage.
                slots[slotIndex] = _itemStackFactory.CreateItemStack(
                    currentItemStack.Item.Id, currentItemStack.StackSize,
                    durability
                );
            }

            currentItemStack = slots[slotIndex];
            // A size of 0 reports id 0 and stack size 0 for the slot.
            var id = size > 0 ? currentItemStack.Item.Id : 0;
            // For blocks, the reported metadata is DamageDropped of the slot's damage after the
            // change; for other items it is the new durability.
            var metadata = blockDecorator != null
                ? blockDecorator.DamageDropped((byte)currentItemStack.ItemDamage)
                : durability;
            var stackSize = size > 0 ? size : 0;
            ProcessEventService.ProcessInventoryUpdatedEvent(
                new List<int> { slotIndex },
                new List<pItemStack> { EventServiceFactory.CreatePItemStack(id, metadata, stackSize) }
            );
        }
    }
}
