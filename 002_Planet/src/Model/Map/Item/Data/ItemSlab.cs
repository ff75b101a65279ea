/*
 * Places slabs from an item and turns a half slab into its double form when it is stacked
 * correctly. Use refuses spawn chunks and reads the clicked block. It then chooses either the
 * double slab at the clicked position or a new half slab at the adjacent position. Before writing,
 * it checks the player's bounding box. The half slab id is the item's own id, and the double slab
 * id is supplied at construction.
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
    /// Slab item model representation
    /// </summary>
    public class ItemSlab : ItemBlock
    {
        /// <summary>
        /// Block id written when a matching half slab is completed into a full block.
        /// </summary>
        private readonly byte _doubleSlabBlock;

        /// <summary>
        /// Half slab block id, equal to the item id passed to the constructor.
        /// </summary>
        private readonly byte _halfSlabBlock;

        #region Constructor

        public ItemSlab(byte id, byte doubleSlabBlockId, IBlockSet blockSet)
            : base(id, blockSet)
        {
            _halfSlabBlock = id;
            _doubleSlabBlock = doubleSlabBlockId;
        }

        #endregion

        public override bool Use(ItemStack itemStack, Block.Block blockInHand, CardinalDirections side,
            Vector3i hitPosition, Vector3i position, IMap map, IBlockDataFactory blockDataFactory,
            IPlayerController playerController,
            IBlocksProcessService blocksProcessService, IBlockSet blockSet)
        {
            // Slabs are never placed in a chunk flagged as a spawn chunk. The chunk is looked up
            // from the placement position, not from the clicked one.
            if (map.GetChunk(Chunk.ToChunkPosition(position)).IsSpawnChunk)
                return false;

            BlockData bdreplace = map.GetBlockData(hitPosition.X, hitPosition.Y, hitPosition.Z);
            byte id = bdreplace.Id;
            // Keeps only the low three bits as the slab variant, so data 11 (binary 1011) yields
            // 3. This value is compared with the stack's ItemDamage.
            byte data = (byte) (bdreplace.Data & 7);

            // Starts with id 255, and the write further down runs only when the chosen block id
            // differs from 255.
            BlockData btoplace = blockDataFactory.CreateBlockData((byte) 255);
            Vector3i coord = hitPosition;

            if (id == _halfSlabBlock)
            {
                // Clicking the top of a half slab of the same variant completes it: coord stays at
                // hitPosition and data keeps the existing variant.
                if (side == CardinalDirections.Top && data == itemStack.ItemDamage)
                    btoplace = blockDataFactory.CreateBlockData(_doubleSlabBlock);
                else
                {
                    // Any other click on a half slab places a new half slab at the neighbouring
                    // position, with the variant taken from ItemDamage.
                    if (blockSet[_halfSlabBlock].CanBePlaced(side, hitPosition))
                    {
                        btoplace = blockDataFactory.CreateBlockData(_halfSlabBlock);
                        data = (byte) itemStack.ItemDamage;
                        coord = position;
                    }
                    else
                        return false;
                }
            }
            else
            {
                // Clicking any other block places a half slab the same way, or refuses when the
                // block cannot be placed there.
                if (blockSet[_halfSlabBlock].CanBePlaced(side, hitPosition))
                {
                    btoplace = blockDataFactory.CreateBlockData(_halfSlabBlock);
                    data = (byte) itemStack.ItemDamage;
                    coord = position;
                }
                else
                    return false;
            }

            // The player collision test uses position even when the double slab is written at
            // hitPosition.
            var collisionBoundingBoxes = blockInHand.GetCollisionBoundingBoxes(position, btoplace.Metadata);

            if (playerController.BoundingBoxIntersectWith(collisionBoundingBoxes))
                return false;

            if (btoplace.Id != 255)
            {
                btoplace.Data = data;
                // The first write always uses the held block's id at coord.
                blocksProcessService.PutBlockData(blockInHand.Id, btoplace.Data, coord, true, true, null);

                // In the double slab case the chosen id differs from the held half slab id. A
                // second write at the same coord then replaces the block with the double slab,
                // keeping the same data.
                if (blockInHand.Id != btoplace.Id)
                {
                    blocksProcessService.PutBlockData(btoplace.Id, btoplace.Data, coord, false, false, null);
                }
            }

            return true;
        }
    }
}
