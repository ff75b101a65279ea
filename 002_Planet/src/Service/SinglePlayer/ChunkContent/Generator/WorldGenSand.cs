/*
 * Replaces blocks with id 3 or 2 by _blockId inside a random disk around a start position in one
 * chunk, and does so only when the start block has id 8. Decorate chooses a radius, walks the
 * disk's columns clipped to 0..15 and rewrites the three layers from blockY-1 to blockY+1.
 */
using Planet.Enums;
using Planet.Model.Map.Block;
using Planet.Model.Map;

namespace Planet.Service.Singleplayer.ChunkContent.Generator
{
    public class WorldGenSand : Decorator
    {
        readonly byte _blockId;

        readonly int _radius;

        public override DecoratorType Type => DecoratorType.Sand;

        public WorldGenSand(byte blockId, int radius)
        {
            _blockId = blockId;

            _radius = radius;
        }

        public override void Decorate(BlockData[] blocks, short[][] heights, byte[][] biomes, System.Random random,
            int blockX,
            int blockY,
            int blockZ, IBlockDataFactory blockDataFactory)
        {
            // The block index puts z in the low four bits, y above it and x above SIZE_YZ_BITS;
            // for x 0, y 3, z 5 the index is 53.
            if (blocks[blockZ + (blockY << 4) + (blockX << Chunk.SIZE_YZ_BITS)].Id != 8)
            {
                return;
            }

            // With radius 7, Next(5) yields 0..4, so r is 2..6; a radius below 2 makes the
            // argument negative and Next throws.
            int r = random.Next(_radius - 2) + 2;
            int count = 1;
            for (int x = blockX - r; x <= blockX + r; ++x)
            {
                if (x < 0)
                {
                    continue;
                }

                if (x > 15)
                {
                    continue;
                }

                for (int z = blockZ - r; z <= blockZ + r; ++z)
                {
                    if (z < 0)
                    {
                        continue;
                    }

                    if (z > 15)
                    {
                        continue;
                    }

                    int dx = x - blockX;
                    int dz = z - blockZ;
                    // Columns outside the circle of radius r are skipped; with r 2, offset (2, 1)
                    // gives 5 > 4 and is left alone.
                    if (dx * dx + dz * dz > r * r)
                    {
                        continue;
                    }

                    for (int y = blockY - count; y <= blockY + count; ++y)
                    {
                        if (y < 0)
                        {
                            continue;
                        }

                        if (y > Model.Map.Map.MaxBlockY - 1)
                        {
                            continue;
                        }

                        BlockData blockId =
                            blocks[z + (y << 4) + (x << Chunk.SIZE_YZ_BITS)];
                        if (blockId.Id == 3 || blockId.Id == 2)
                        {
                            blocks[z + (y << 4) + (x << Chunk.SIZE_YZ_BITS)] =
                                blockDataFactory.CreateBlockData(_blockId, 0, 31);
                        }
                    }
                }
            }
        }
    }
}
