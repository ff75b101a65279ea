using Planet.Enums;
using Planet.Model.Map;
using Planet.Model.Map.Block;

namespace Planet.Service.Singleplayer.ChunkContent.Generator
{
    /// <summary>
    /// A patch of pumpkins facing random ways on the grass around the spot.
    /// </summary>
    public class WorldGenPumpkin : Decorator
    {
        private const byte PumpkinId = 86;

        public override DecoratorType Type => DecoratorType.Pumpkin;

        public override void Decorate(BlockData[] blocks, short[][] heights, byte[][] biomes, System.Random random, int blockX, int blockY, int blockZ, IBlockDataFactory blockDataFactory)
        {
            var worldHeight = blocks.Length / 256;

            for (var i = 0; i < 64; ++i)
            {
                // Offsets are -7..7 and fall near 0 most often, so the patch thins towards its
                // edge.
                var x = blockX + random.Next(8) - random.Next(8);
                var z = blockZ + random.Next(8) - random.Next(8);
                if (x < 0 || x > 15 || z < 0 || z > 15)
                {
                    continue;
                }

                var y = heights[x][z];
                if (y < 1 || y >= worldHeight)
                {
                    continue;
                }

                var index = z + (y << 4) + (x << Chunk.SIZE_YZ_BITS);
                // Needs a free block on top of id 2, taking heights as the first free block.
                if (blocks[index].IsEmpty && blocks[z + ((y - 1) << 4) + (x << Chunk.SIZE_YZ_BITS)].Id == 2)
                {
                    // The facing is 0..3. This draw happens only when a pumpkin is placed, so
                    // which attempts succeed shifts the later positions.
                    blocks[index] = blockDataFactory.CreateBlockData(PumpkinId, (byte)random.Next(4), 31);
                }
            }
        }
    }
}
