/*
 * Edits blocks in single player and is releasable, initialized with a decorator set. It puts and
 * removes both static and dynamic block data, notifies neighbours, answers power queries, spawns
 * droppable items from positions, stacks or decorated blocks, activates blocks and TNT, and raises
 * ChunkChanged with a chunk position.
 */
using Planet.Model.Map.Block;
using Planet.Model.Singleplayer.Entity;
using Planet.Model.Singleplayer.Map;
using Planet.Tools.Map;
using System;
using UnityEngine;
using Zenjector.Interface;

namespace Planet.Service.SinglePlayer
{
    public interface ISingleplayerPutBlockService : IReleasable
    {
        event Action<Vector2i> ChunkChanged;
        void ActivateBlock(Model.Map.Block.Block block, Vector3i position, BlockData blockData);
        void ActivateTnt(Vector3i position);
        void AddBlockWithTick(Vector3i worldPosition);
        void BlockDataChangedFromClient(Vector3i worldPosition, byte itemId, protocol.pBlockEntity blockEntity);
        /// <summary>
        /// stackSize is a byte, so it holds at most 255; itemDamage defaults to 0.
        /// </summary>
        ISingleplayerDroppableItem CreateDroppableItem(Vector3 blockPos, int itemId, byte stackSize, int itemDamage = 0);
        ISingleplayerDroppableItem CreateDroppableItem(Vector3 blockPos, Model.Map.Item.ItemStack itemStack);
        void CreateDroppableItemFromBlock(Vector3i blockPos, BlockDecorator blockDecorator);
        void Initialize(IBlockDecoratorSet decoratorSet);
        /// <summary>
        /// The indirect power query returns an int, while IsBlockPowered and IsSidePowered return
        /// bool.
        /// </summary>
        int IsBlockIndirectlyGettingPowered(Vector3i position);
        bool IsBlockPowered(Vector3i position);
        bool IsSidePowered(Vector3i position, Enums.CardinalDirections side);
        void NotifyBlockBreak(Vector3i worldPosition);
        void NotifyNeighborsOfStateChange(Vector3i currentBlockPosition, bool canProvidePower = false);
        /// <summary>
        /// notifyNeighbour defaults to true and blockEntity to null, so a bare call asks for
        /// neighbour notification with no block entity.
        /// </summary>
        void PutBlockData(byte blockId, byte metaData, Vector3i pos, bool notifyNeighbour = true, protocol.pBlockEntity blockEntity = null);
        void PutDynamicBlockData(byte blockId, byte metaData, Vector3i position);
        /// <summary>
        /// Removal also defaults notifyNeighbour to true.
        /// </summary>
        void RemoveBlockData(Vector3i pos, bool notifyNeighbour = true);
        void RemoveDynamicBlockData(Vector3i position);
    }
}
