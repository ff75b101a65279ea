/*
 * Places layered snow plates. Clicking an existing plate of the same block whose metadata is not 7
 * redirects the placement onto that plate. After that, the usual steps follow: the placement
 * check, metadata from the side and ItemDamage, the player collision test, and the write.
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
    /// Snow plate item model represent
    /// </summary>
    public class ItemSnowPlate : ItemBlock
    {
        #region Constructor

        public ItemSnowPlate(short id, IBlockSet blockSet) : base(id, blockSet)
        {
        }

        #endregion

        public override bool Use(ItemStack itemStack, Block.Block blockInHand, CardinalDirections side,
            Vector3i hitPosition, Vector3i position, IMap map,
            IBlockDataFactory blockDataFactory, IPlayerController playerController,
            IBlocksProcessService blocksProcessService, IBlockSet blockSet)
        {
            BlockData bd = map.GetBlockData(hitPosition);

            if (bd.Id == blockInHand.Id && bd.Metadata != 7)
            {
                // The clicked plate itself becomes the write target when it is not replaceable at
                // its current metadata.
                if (!map.GetBlock(hitPosition).IsReplaceable(bd.Metadata))
                    position = hitPosition;
                // The check point moves one block down and the side becomes Top, so CanBePlaced
                // and GetMetadata judge the plate as resting on the block below.
                hitPosition += Vector3i.Down;
                side = CardinalDirections.Top;
            }

            if (!blockInHand.CanBePlaced(side, hitPosition))
                return false;

            // Metadata is derived from the possibly redirected side and position plus the stack's
            // ItemDamage. Its low data byte becomes the block data.
            BlockMetadata meta = blockInHand.GetMetadata(side, hitPosition, (byte) itemStack.ItemDamage);
            BlockData breplace = blockDataFactory.CreateBlockData(blockInHand, 0);
            breplace.Data = meta.DataLo;

            var collisionBoundingBoxes = blockInHand.GetCollisionBoundingBoxes(position, breplace.Metadata);

            // Placement is refused when the new block's collision boxes would overlap the player.
            bool cantMove = playerController.BoundingBoxIntersectWith(collisionBoundingBoxes);
            if (cantMove)
                return false;

            blocksProcessService.PutBlockData(blockInHand.Id, breplace.Data, position, true, true, null);

            return true;
        }
    }
}
