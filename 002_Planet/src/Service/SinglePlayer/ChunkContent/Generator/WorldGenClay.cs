using Planet.Enums;
using Planet.Model.Map;
using Planet.Model.Map.Block;

namespace Planet.Service.Singleplayer.ChunkContent.Generator
{
    /// <summary>
    /// Patch of clay under water: from a water block, the dirt in a disc of random radius around it
    /// and one layer above and below becomes clay.
    /// </summary>
    public class WorldGenClay : Decorator
    {
        private const byte ClayId = 82;

        private readonly int _numberOfBlocks;

        public WorldGenClay(int numberOfBlocks)
        {
            _numberOfBlocks = numberOfBlocks;
        }

        public override DecoratorType Type => DecoratorType.Clay;

        public override void Decorate(BlockData[] blocks, short[][] heights, byte[][] biomes, System.Random random, int blockX, int blockY, int blockZ, IBlockDataFactory blockDataFactory)
        {
            // blockX and blockZ are used as chunk-local and must be in 0..15, and blockY must be
            // below the world height, since this read is not bounds-checked.
            var id = blocks[blockZ + (blockY << 4) + (blockX << Chunk.SIZE_YZ_BITS)].Id;
            if (id != 8 && id != 9)
            {
                return;
            }

            var worldHeight = blocks.Length / 256;
            // Random.Next throws for a negative bound, so _numberOfBlocks must be at least 2. With
            // 2 the radius is always 2; otherwise it is 2 to _numberOfBlocks - 1.
            var radius = random.Next(_numberOfBlocks - 2) + 2;

            for (var x = blockX - radius; x <= blockX + radius; ++x)
            {
                for (var z = blockZ - radius; z <= blockZ + radius; ++z)
                {
                    var dx = x - blockX;
                    var dz = z - blockZ;
                    // Points on the circle count as inside. The parts of the disc beyond the chunk
                    // are dropped, not carried over.
                    if (x < 0 || x > 15 || z < 0 || z > 15 || dx * dx + dz * dz > radius * radius)
                    {
                        continue;
                    }

                    for (var y = blockY - 1; y <= blockY + 1; ++y)
                    {
                        if (y < 0 || y >= worldHeight)
                        {
                            continue;
                        }

                        var index = z + (y << 4) + (x << Chunk.SIZE_YZ_BITS);
                        // Only id 3 turns to clay. Existing clay is rewritten unchanged, and all
                        // other blocks stay.
                        if (blocks[index].Id == 3 || blocks[index].Id == ClayId)
                        {
                            blocks[index] = blockDataFactory.CreateBlockData(ClayId, 0, 31);
                        }
                    }
                }
            }
        }
    }
}
