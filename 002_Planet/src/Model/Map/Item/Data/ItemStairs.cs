/*
 * Places stair blocks. After the placement check, metadata comes from the player's facing when the
 * block is placed relative to the player, and from the clicked side otherwise. The player
 * collision test then runs and the data is written. Placing against a bottom face also sets the
 * bit with value 4.
 */
using UnityEngine;
using Planet.Controller.Entity;
using Planet.Enums;
using Planet.Model.Map.Block;
using Planet.Model.Map.Block.Material;
using Planet.Service.Map;
using Planet.Tools.Map;

namespace Planet.Model.Map.Item.Data
{
    /// <summary>
    /// Stair item model representation
    /// </summary>
    public class ItemStairs : ItemBlock
    {
        public override InventoryBlockType InventoryBlockType
        {
            // Shown in the inventory with the stairs block shape.
            get { return InventoryBlockType.Stairs; }
        }

        public override Vector3 DroppableItemOffset
        {
            // Raises a dropped stair item by 0.9 units on Y.
            get { return new Vector3(0, 0.9f, 0); }
        }

        public override ItemCategory ItemCategory
        {
            get { return ItemCategory.Stairs; }
        }

        #region Constructor

        public ItemStairs(byte id, IBlockSet blockSet)
            : base(id, blockSet)
        {
        }

        #endregion

        public override bool Use(ItemStack itemStack, Block.Block blockInHand, CardinalDirections side,
            Vector3i hitPosition, Vector3i position, IMap map, IBlockDataFactory blockDataFactory,
            IPlayerController playerController,
            IBlocksProcessService blocksProcessService, IBlockSet blockSet)
        {
            if (!blockInHand.CanBePlaced(side, hitPosition))
                return false;

            // IsPlacedRelativePlayer chooses whether the player's direction or the clicked face
            // drives the metadata.
            BlockMetadata meta = blockInHand.GetMetadata(blockInHand.IsPlacedRelativePlayer()
                    ? playerController.GetPlayerDirection()
                    : side, hitPosition);
            BlockData breplace = blockDataFactory.CreateBlockData(blockInHand, 0);

            var collisionBoundingBoxes = blockInHand.GetCollisionBoundingBoxes(position, breplace.Metadata);

            bool cantMove = playerController.BoundingBoxIntersectWith(collisionBoundingBoxes);
            if (cantMove)
                return false;

            // Stacks with subtypes store ItemDamage directly and ignore the computed metadata.
            breplace.Data = itemStack.HasSubtypes ? (byte) itemStack.ItemDamage : meta.DataLo;

            // For example, data 2 placed from a bottom face becomes 6, while data that already has
            // that bit stays unchanged.
            if (side == CardinalDirections.Bottom)
                breplace.Data |= 4;

            blocksProcessService.PutBlockData(blockInHand.Id, breplace.Data, position, true, true, null);
            return true;
        }
    }
}
