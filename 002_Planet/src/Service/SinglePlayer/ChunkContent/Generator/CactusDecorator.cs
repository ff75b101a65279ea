using Planet.Enums;
using Planet.Model.Map;
using Planet.Model.Map.Block;

namespace Planet.Service.Singleplayer.ChunkContent.Generator
{
    /// <summary>
    /// Cacti of 1 to 3 blocks on sand, each with free cells on its four sides as a cactus needs.
    /// </summary>
    public class CactusDecorator : Decorator
    {
        private const byte CactusId = 81;

        public override DecoratorType Type => DecoratorType.Cactus;

        public override void Decorate(BlockData[] blocks, short[][] heights, byte[][] biomes, System.Random random, int blockX, int blockY, int blockZ, IBlockDataFactory blockDataFactory)
        {
            var worldHeight = blocks.Length / 256;

            for (var i = 0; i < 10; ++i)
            {
                // Each offset is the difference of two draws in 0..3, so it ranges over -3..3 and
                // clusters near the spot.
                var x = blockX + random.Next(4) - random.Next(4);
                var z = blockZ + random.Next(4) - random.Next(4);
                // The neighbour check needs the cells around the cactus inside the chunk.
                if (x < 1 || x > 14 || z < 1 || z > 14)
                {
                    // With x and z kept within 1..14, IsFree's x plus or minus 1 and z plus or
                    // minus 1 stay inside the chunk.
                    continue;
                }

                var y = heights[x][z];
                // y of at least 1 keeps y - 1 in the array. y + 3 below worldHeight leaves room
                // for the tallest cactus, whose top lies at y + 2.
                if (y < 1 || y + 3 >= worldHeight || blocks[z + ((y - 1) << 4) + (x << Chunk.SIZE_YZ_BITS)].Id != 12)
                {
                    continue;
                }

                // The length is 1 to 3, weighted towards short: a 1 comes out about 61% of the
                // time, a 3 only about 11%.
                var length = 1 + random.Next(random.Next(3) + 1);
                for (var h = 0; h < length; ++h)
                {
                    // Growth stops at the first blocked level, so a cactus never has gaps.
                    if (!IsFree(blocks, x, y + h, z))
                    {
                        break;
                    }

                    blocks[z + ((y + h) << 4) + (x << Chunk.SIZE_YZ_BITS)] = blockDataFactory.CreateBlockData(CactusId, 0, 31);
                }
            }
        }

        private static bool IsFree(BlockData[] blocks, int x, int y, int z)
        {
            return blocks[z + (y << 4) + (x << Chunk.SIZE_YZ_BITS)].IsEmpty
                   && blocks[z + (y << 4) + ((x - 1) << Chunk.SIZE_YZ_BITS)].IsEmpty
                   && blocks[z + (y << 4) + ((x + 1) << Chunk.SIZE_YZ_BITS)].IsEmpty
                   && blocks[z - 1 + (y << 4) + (x << Chunk.SIZE_YZ_BITS)].IsEmpty
                   && blocks[z + 1 + (y << 4) + (x << Chunk.SIZE_YZ_BITS)].IsEmpty;
        }
    }
}
