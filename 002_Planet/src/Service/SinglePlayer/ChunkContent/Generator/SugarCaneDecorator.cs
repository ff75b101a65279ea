using Planet.Enums;
using Planet.Model.Map;
using Planet.Model.Map.Block;

namespace Planet.Service.Singleplayer.ChunkContent.Generator
{
    /// <summary>
    /// Sugar cane of 2 to 4 blocks on grass, dirt or sand that borders water.
    /// </summary>
    public class SugarCaneDecorator : Decorator
    {
        private const byte SugarCaneId = 83;

        public override DecoratorType Type => DecoratorType.SugarCane;

        public override void Decorate(BlockData[] blocks, short[][] heights, byte[][] biomes, System.Random random, int blockX, int blockY, int blockZ, IBlockDataFactory blockDataFactory)
        {
            var worldHeight = blocks.Length / 256;

            for (var i = 0; i < 20; ++i)
            {
                // Each offset is -3..3 and lands near 0 more often; x and z are chunk-local here.
                var x = blockX + random.Next(4) - random.Next(4);
                var z = blockZ + random.Next(4) - random.Next(4);
                // The water check reads the four neighbours, which must lie inside the chunk.
                if (x < 1 || x > 14 || z < 1 || z > 14)
                {
                    continue;
                }

                var ground = heights[x][z] - 1;
                // The cane reaches at most ground + 4, so this keeps every written index below
                // worldHeight.
                if (ground < 1 || ground + 5 >= worldHeight)
                {
                    continue;
                }

                var groundId = blocks[z + (ground << 4) + (x << Chunk.SIZE_YZ_BITS)].Id;
                if ((groundId != 2 && groundId != 3 && groundId != 12) || !IsNextToWater(blocks, x, ground, z))
                {
                    continue;
                }

                // The inner draw gives 1..3, so length is 2..4 and leans towards 2: with an inner
                // value of 1 it is always 2.
                var length = 2 + random.Next(random.Next(3) + 1);
                for (var y = ground + 1; y <= ground + length; ++y)
                {
                    var index = z + (y << 4) + (x << Chunk.SIZE_YZ_BITS);
                    // Stops at the first filled block, so a cane never has a gap in it. A repeat
                    // hit on a column that already has cane stops at once.
                    if (!blocks[index].IsEmpty)
                    {
                        break;
                    }

                    blocks[index] = blockDataFactory.CreateBlockData(SugarCaneId, 0, 31);
                }
            }
        }

        /// <summary>
        /// Looks at the four side neighbours on the ground's own level, not above it. Callers must
        /// keep x and z in 1..14.
        /// </summary>
        private static bool IsNextToWater(BlockData[] blocks, int x, int y, int z)
        {
            return IsWater(blocks[z + (y << 4) + ((x - 1) << Chunk.SIZE_YZ_BITS)])
                   || IsWater(blocks[z + (y << 4) + ((x + 1) << Chunk.SIZE_YZ_BITS)])
                   || IsWater(blocks[z - 1 + (y << 4) + (x << Chunk.SIZE_YZ_BITS)])
                   || IsWater(blocks[z + 1 + (y << 4) + (x << Chunk.SIZE_YZ_BITS)]);
        }

        private static bool IsWater(BlockData blockData)
        {
            return blockData.Id == 8 || blockData.Id == 9;
        }
    }
}
