/*
 * Applies single-player block changes and answers redstone power queries. Placing and removing go
 * through IBlocksProcessService and raise ChunkChanged with the chunk that holds the position.
 * Changes reported by the client are split: break handling and tick removal run at once, while
 * tile entity creation, tick registration and decorator OnPutBlock are queued on the main thread.
 * Initialize must supply the decorator set before any path that indexes it runs. Release clears
 * Initialized, so a queued rebuild task that runs afterwards does nothing.
 */
using System;
using System.Collections.Generic;
using Planet.Controller;
using Planet.Enums;
using Planet.Enums.Thread;
using Planet.Model.Map;
using Planet.Model.Map.Block;
using Planet.Model.Map.Item;
using Planet.Model.Singleplayer.Entity;
using Planet.Model.Singleplayer.Map;
using Planet.Model.Singleplayer.TileEntity;
using Planet.Service.Map;
using Planet.Service.Singleplayer;
using Planet.Service.Singleplayer.Physics;
using Planet.Service.Singleplayer.TickBlocksService;
using Planet.Tools.Map;
using protocol;
using UnityEngine;
using Zenjector.Interface;
using MathU = UnityEngine.MathU;

namespace Planet.Service.SinglePlayer
{
    public class SingleplayerPutBlockService : ISingleplayerPutBlockService, IReleasable
    {
        private readonly IMap _map;
        private readonly IItemStackFactory _itemStackFactory;
        private readonly ITileEntityService _tileEntityService;
        private readonly ITickBlocksService _tickBlocksService;
        private readonly IEntityPhysicsService _entityPhysicsService;
        private readonly IThreadController _threadController;
        private readonly IBlocksProcessService _blocksProcessService;
        private readonly IBlockDataFactory _blockDataFactory;

        /// <summary>
        /// Moves a drop from a block position to its centre: block (3,4,5) drops at (3.5,4.5,5.5).
        /// </summary>
        private readonly Vector3 _mapEntityOffset = new Vector3(.5f, .5f, .5f);

        /// <summary>
        /// Stays null until Initialize; NotifyBlockBreak, NotifyBlockOfStateChange,
        /// CheckUpperBlockIsFallingBlock and the queued task in BlockDataChangedFromClient all
        /// index it.
        /// </summary>
        private IBlockDecoratorSet _decoratorSet;

        public event Action<Vector2i> ChunkChanged;

        /// <summary>
        /// Set by the constructor and cleared by Release; the queued task in
        /// BlockDataChangedFromClient checks it before doing any work.
        /// </summary>
        protected bool Initialized;

        public SingleplayerPutBlockService(IMap map,
                                           IItemStackFactory itemStackFactory, 
                                           ITileEntityService tileEntityService, 
                                           ITickBlocksService tickBlocksService,
                                           IEntityPhysicsService entityPhysicsService, 
                                           IThreadController threadController, 
                                           IBlocksProcessService blocksProcessService, 
                                           IBlockDataFactory blockDataFactory)
        {
            _map = map;
            _itemStackFactory = itemStackFactory;
            _tileEntityService = tileEntityService;
            _tickBlocksService = tickBlocksService;
            _entityPhysicsService = entityPhysicsService;
            _threadController = threadController;
            _blocksProcessService = blocksProcessService;
            _blockDataFactory = blockDataFactory;

            Initialized = true;
        }

        public IList<IReleasable> Release()
        {
            Initialized = false;
            return new List<IReleasable>();
        }

        public void ActivateBlock(Block block, Vector3i position, BlockData blockData)
        {
            // Interactive blocks take precedence. Their activation runs on the main thread with no
            // facing direction and an empty string.
            if(block.IsInteractive)
            {
                _threadController.AddTaskToMainThread(() => block.OnBlockActivated(_blocksProcessService, position, blockData, CardinalDirections.None, string.Empty), true);
            }
            else if(block.Id == 46)
            {
                // A non-interactive block with id 46 takes the ActivateTnt path; any other block
                // is ignored.
                ActivateTnt(position);
            }
        }

        public void ActivateTnt(Vector3i position)
        {
            // The block is removed at once, with neighbour notification and ChunkChanged, while
            // the entity is created later on the main thread.
            RemoveBlockData(position, true);

            // Offset only in x and z, so the entity stands centred on the block's base: (10,64,-3)
            // becomes (10.5,64,-2.5).
            _threadController.AddTaskToMainThread(() =>
                _entityPhysicsService.CreateTNT(position + new Vector3(.5f, 0, .5f)).Activate(true));
        }

        public void AddBlockWithTick(Vector3i worldPosition)
        {
            _tickBlocksService.AddBlockWithTick(worldPosition, true);
        }

        public void BlockDataChangedFromClient(Vector3i worldPosition, byte itemId, pBlockEntity blockEntity)
        {
            // An id of 0 is treated as removal. The break notification and tick removal happen
            // now, and the queued task below returns early.
            if(itemId == 0)
            {
                NotifyBlockBreak(worldPosition);
                _tickBlocksService.RemoveBlockWithTick(worldPosition, true);
            }

            // Queued as a RebuildMap task; the Initialized check drops it if Release ran before it
            // executes.
            _threadController.AddTaskToMainThread(() =>
            {
                if (!Initialized || itemId == 0)
                    return;

                CreateTileEntity(worldPosition, itemId, blockEntity);
                AddBlockWithTick(worldPosition);
                // The decorator set can yield null for ids without a decorator; the
                // null-conditional call then skips OnPutBlock.
                _decoratorSet[itemId]?.OnPutBlock(worldPosition);
            }, false, TaskType.RebuildMap);
        }

        public ISingleplayerDroppableItem CreateDroppableItem(Vector3 blockPos, int itemId, byte stackSize, int itemDamage = 0)
        {
            return CreateDroppableItem(blockPos, _itemStackFactory.CreateItemStack(itemId, stackSize, itemDamage));
        }

        public ISingleplayerDroppableItem CreateDroppableItem(Vector3 blockPos, ItemStack itemStack)
        {
            return _entityPhysicsService.CreateDroppableItem(itemStack, blockPos + _mapEntityOffset);
        }

        public void CreateDroppableItemFromBlock(Vector3i blockPos, BlockDecorator blockDecorator)
        {
            // Block data is read when the task runs, so nothing drops if the position is already
            // empty (id 0) by then.
            _threadController.AddTaskToMainThread(() =>
            {
                var blockData = _map.GetBlockData(blockPos);

                // No drops if no decorator is given or the block's material requires a tool.
                if(blockData.Id == 0 || blockDecorator == null || blockDecorator.Block.Material.RequiresTool)
                {
                    return;
                }

                var dropBlockList = blockDecorator.GetDropBlocks(blockData.Metadata);

                if(dropBlockList == null)
                {
                    return;
                }

                for(var i = 0; i < dropBlockList.Count; i++)
                {
                    // One droppable entity is created per drop entry. The size is narrowed to a
                    // byte, and the entry's metadata becomes the item damage.
                    CreateDroppableItem(blockPos, dropBlockList[i].item.type, (byte)dropBlockList[i].size, dropBlockList[i].item.metadata);
                }
            }, true);
        }

        public void Initialize(IBlockDecoratorSet decoratorSet)
        {
            _decoratorSet = decoratorSet;
        }
        
        public int IsBlockIndirectlyGettingPowered(Vector3i position)
        {
            // Returns the highest power any neighbour gives, stopping early at the cap of 15.
            // Neighbours giving 3, 0 and 9 yield 9. Blocks with id 55 are skipped through
            // excludeWireBlock.
            var maxPower = 0;

            for (var i = 0; i < Vector3i.Directions.Length; i++)
            {
                // The loop index doubles as the facing direction, so the order of
                // Vector3i.Directions must match the values of CardinalDirections.
                var power = GetRedstonePower(position + Vector3i.Directions[i], (CardinalDirections)i, true);
                
                if (power >= 15) // Power maximum
                {
                    return 15;
                }
                
                maxPower = MathU.Max(maxPower, power);
            }

            return maxPower;
        }

        public bool IsBlockPowered(Vector3i position)
        {
            for (var i = 0; i < Vector3i.Directions.Length; i++)
            {
                // Unlike IsBlockIndirectlyGettingPowered, blocks with id 55 count here, and any
                // positive neighbour returns true at once.
                var power = GetRedstonePower(position + Vector3i.Directions[i], (CardinalDirections)i);
                
                if (power > 0)
                {
                    return true;
                }
            }

            return false;
        }
        
        public bool IsSidePowered(Vector3i position, CardinalDirections side)
        {
            // Queries the block at position itself, with side as its facing, not a neighbour.
            return GetRedstonePower(position, side) > 0;
        }

        public void NotifyBlockBreak(Vector3i worldPosition)
        {
            var blockData = _map.GetBlockData(worldPosition);

            // The decorator is chosen now from the block at the position; the main-thread task
            // then runs its break logic. If the block above has a FallingBlockDecorator, that
            // block is notified so it can react.
            var decorator = _decoratorSet[blockData.Id];

            if(decorator != null)
            {
                _threadController.AddTask(() =>
                {
                    decorator.OnBreakBlock(worldPosition, blockData.Metadata);

                    if(CheckUpperBlockIsFallingBlock(worldPosition))
                    {
                        NotifyBlockOfStateChange(worldPosition + Vector3i.Up);
                    }
                }, Priority.MainThread, TaskType.Default, false);
            }
        }

        public void NotifyNeighborsOfStateChange(Vector3i currentBlockPosition, bool canProvidePower = false)
        {
            // Only the neighbours in Vector3i.Directions are notified, not the block at
            // currentBlockPosition.
            for (var i = 0; i < Vector3i.Directions.Length; i++)
            {
                NotifyBlockOfStateChange(currentBlockPosition + Vector3i.Directions[i], canProvidePower);
            }
        }

        public void PutDynamicBlockData(byte blockId, byte metaData, Vector3i position)
        {
            // Placed first, then registered for ticks; RemoveDynamicBlockData does the reverse
            // pair.
            PutBlockData(blockId, metaData, position);
            AddBlockWithTick(position);
        }

        public void RemoveDynamicBlockData(Vector3i position)
        {
            RemoveBlockData(position);
            _tickBlocksService.RemoveBlockWithTick(position, false);
        }

        public void PutBlockData(byte blockId, byte metaData, Vector3i pos, bool notifyNeighbor = true, pBlockEntity blockEntity = null)
        {
            // Id 0 is never placed here; clearing a block goes through RemoveBlockData.
            if(blockId == 0)
            {
                return;
            }

            var blockData = _map.GetBlockData(pos);

            // Built only to compare its id and metadata with the current block.
            var newBlockData = _blockDataFactory.CreateBlockData(blockId, metaData, 1, 1);

            // && binds tighter than ||, so this skips indestructible blocks, or placements where
            // both id and metadata are unchanged. Neither case raises ChunkChanged.
            if(blockData.IsIndestructible || blockData.Id == newBlockData.Id && newBlockData.Metadata == blockData.Metadata)
            {
                return;
            }

            _blocksProcessService.PutBlockData(blockId, metaData, pos, false, notifyNeighbor, blockEntity: blockEntity);
            OnChunkChanged(Chunk.ToChunkPosition(pos));
        }

        public void RemoveBlockData(Vector3i pos, bool notifyNeighbor = true)
        {
            // Removal has no guard, so ChunkChanged fires even if the position was already empty.
            _blocksProcessService.RemoveBlockData(pos, false, notifyNeighbor);
            OnChunkChanged(Chunk.ToChunkPosition(pos));
        }

        private bool CheckUpperBlockIsFallingBlock(Vector3i blockPosition)
        {
            var upperBlockPosition = blockPosition + Vector3i.Up;
            var upperBlockData = _map.GetBlockData(upperBlockPosition);
            var upperBlockDecorator = _decoratorSet[upperBlockData.Id];
            return upperBlockDecorator is FallingBlockDecorator;
        }

        private void CreateTileEntity(Vector3i worldPosition, byte itemId, pBlockEntity blockEntity)
        {
            // The factory returns null for ids without a tile entity, and nothing is registered
            // then.
            var tileEntity = _tileEntityService.CreateTileEntity(itemId);

            if(tileEntity == null)
            {
                return;
            }

            // Keyed by chunk and local position, the same keys NotifyBlockOfStateChange uses with
            // Get.
            _tileEntityService.Add(tileEntity, Chunk.ToChunkPosition(worldPosition), Chunk.ToLocalPosition(worldPosition));
            switch (tileEntity.Type)
            {
                case pBlockEntityType.CAULDRON:
                    var cauldronTileEntity = (SingleplayerCauldronTileEntity)tileEntity;
                    // A new cauldron starts from ChangeData(0, 0).
                    cauldronTileEntity.ChangeData(0, 0);
                    break;
                case pBlockEntityType.SIGN:
                    // The title is copied only when the client sent sign data; otherwise the sign
                    // keeps its initial title.
                    if (blockEntity != null && blockEntity.sign != null)
                    {
                        var signTileEntity = (SingleplayerSignTileEntity)tileEntity;
                        signTileEntity.SetTitle(blockEntity.sign.title);
                    }
                    break;
            }
        }

        private int GetRedstonePower(Vector3i pos, CardinalDirections facing, bool excludeWireBlock = false)
        {
            var block = _map.GetBlock(pos);

            // Returns 0 for a null block. With excludeWireBlock set, it also returns 0 for id 55.
            if (block == null || excludeWireBlock && block.Id == 55)
            {
                return 0;
            }

            // A normal cube relays the strongest strong power from its own neighbours; any other
            // block reports its weak power toward facing.
            return block.IsNormalCube ? GetStrongPower(pos, excludeWireBlock) : block.GetWeakPower(pos, facing);
        }

        private int GetStrongPower(Vector3i pos, CardinalDirections direction, bool excludeWireBlock)
        {
            var block = _map.GetBlock(pos);

            if (block == null || excludeWireBlock && block.Id == 55)
            {
                return 0;
            }

            return block.GetStrongPower(pos, direction);
        }

        private int GetStrongPower(Vector3i pos, bool excludeWireBlock)
        {
            var maxPower = 0;

            for (var i = 0; i < Vector3i.Directions.Length; i++)
            {
                // Takes each neighbour's strong power toward its direction index and stops once
                // the cap of 15 is reached.
                maxPower = MathU.Max(maxPower, GetStrongPower(pos + Vector3i.Directions[i], (CardinalDirections)i, excludeWireBlock));

                if (maxPower >= 15) // Power maximum
                {
                    break;
                }
            }

            return maxPower;
        }

        private void NotifyBlockOfStateChange(Vector3i currentBlockPosition, bool canProvidePower = false)
        {
            var itemId = _map.GetBlockData(currentBlockPosition).Id;

            var decorator = _decoratorSet[itemId];

            if (decorator == null)
            {
                return;
            }

            var chunkPosition = Chunk.ToChunkPosition(currentBlockPosition);
            var localPosition = Chunk.ToLocalPosition(currentBlockPosition);
            var tileEntity = _tileEntityService.Get(chunkPosition, localPosition);
            // The tile entity may be null for blocks that have none; it is passed through as is.
            decorator.OnNeighborBlockChange(currentBlockPosition, canProvidePower, tileEntity);
        }

        private void OnChunkChanged(Vector2i chunkPosition)
        {
            ChunkChanged?.Invoke(chunkPosition);
        }

    }
}
