/*
 * Scatters mushroom blocks of ids 39 and 40 around a decoration point inside one chunk's block
 * array. Decorate rolls an independent chance for each id, and PlaceMushroom makes 64 random tries
 * near the point. A try writes only where the block below matches the biome's top block and either
 * a neighbour from the precomputed NeighborList holds one of the listed ids or the ground is a
 * specific block.
 */
namespace Planet.Service.Singleplayer.ChunkContent.Generator
{
    using Enums;
    using Model.Map;
    using Model.Map.Block;

    using Planet.Tools.Map;

    using Model.Singleplayer;
    using Biome;

    using System;

    public class MushroomDecorator : Decorator
    {
        public override DecoratorType Type
        {
            get
            {
                return DecoratorType.Mushroom;
            }
        }

        /// <summary>
        /// Offsets of a diamond with |x| + |z| &lt;= 2, minus the centre: 1 + 3 + 4 + 3 + 1 = 12
        /// cells. The shape is symmetric, so the argument order passed to Vector2i does not change
        /// which cells are covered.
        /// </summary>
        private static readonly Vector2i[] NeighborList = new Vector2i[12];

        static MushroomDecorator()
        {
            int index = 0;

            for (var z = 2; z >= -2; z--)
            {
                for (var x = Math.Abs(z) - 2; x < 3 - Math.Abs(z); x++)
                {
                    if (z != 0 || x != 0)
                    {
                        NeighborList[index++] = new Vector2i(z, x);
                    }
                }
            }
        }

        public override void Decorate(BlockData[] blocks, short[][] heights, byte[][] biomes, System.Random random, int
 blockX, int blockY, int blockZ, IBlockDataFactory blockDataFactory)
        {
            if (blockY < 2)
            {
                return;
            }
            // The two rolls are independent: id 39 with chance 1 in 4 and id 40 with 1 in 8. Both
            // may run for the same point.
            if (random.Next(4) == 0)
            {
                this.PlaceMushroom(blocks, biomes, random, blockX, blockY, blockZ, blockDataFactory, 39);
            }
            if (random.Next(8) == 0)
            {
                this.PlaceMushroom(blocks, biomes, random, blockX, blockY, blockZ, blockDataFactory, 40);
            }
        }

        private bool CheckNeighbor(BlockData[] blocks, int x, int y, int z)
        {
            for (var i = 0; i < NeighborList.Length; i++)
            {
                // Offsets are clamped to 0..15, so near the chunk edge several neighbours collapse
                // onto the same edge cell. Only layer y is checked, and ids 17, 39 and 40 count.
                var blockZ = UnityEngine.MathU.Clamp(z + NeighborList[i].Z, 0, 15);
                var blockX = UnityEngine.MathU.Clamp(x + NeighborList[i].X, 0, 15);

                var blockData = blocks[blockZ + (y << 4) + (blockX << Chunk.SIZE_YZ_BITS)];

                if ((blockData.Id == 17 || blockData.Id == 40 || blockData.Id == 39))
                {
                    return true;
                }
            }
            return false;
        }

        private void PlaceMushroom(BlockData[] blocks, byte[][] biomes, System.Random random, int blockX, int blockY, int blockZ, IBlockDataFactory blockDataFactory, byte blockId)
        {
            for (var i = 0; i < 64; i++)
            {
                // random.Next(-8, 8) yields -8..7, and clamping pushes tries that fall outside the
                // chunk onto its border. y moves by -4..3 and stays within 1..254.
                var blockRndX = UnityEngine.MathU.Clamp(blockX + random.Next(-8, 8), 0, 15);
                var blockRndY = UnityEngine.MathU.Clamp(blockY + random.Next(-4, 4), 1, 254);
                var blockRndZ = UnityEngine.MathU.Clamp(blockZ + random.Next(-8, 8), 0, 15);

                var blockData = blocks[blockRndZ + ((blockRndY - 1) << 4) + (blockRndX << Chunk.SIZE_YZ_BITS)];
                // The biome comes from the decoration point, not from the random cell. It is
                // compared with the block under the candidate.
                var itemKey = this.BiomeLibrary.BiomesList[biomes[blockX][blockZ]].TopBlock;

                if (blockData.Id == itemKey.Id)
                {
                    // Ids 110 and 3 with metadata 2 pass only if they are also the biome's
                    // TopBlock id, because the outer test already requires that match.
                    if (this.CheckNeighbor(blocks, blockRndX, blockRndY, blockRndZ) || blockData.Id == 110 || (blockData.Id == 3 && blockData.Metadata == 2))
                    {
                        blocks[blockRndZ + (blockRndY << 4) + (blockRndX << Chunk.SIZE_YZ_BITS)] = blockDataFactory.CreateBlockData(blockId, 0, 31);
                    }
                }
            }
        }
    }
}
