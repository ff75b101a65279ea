using Planet.Enums;
using Planet.Model.Map;
using Planet.Model.Map.Block;

namespace Planet.Service.Singleplayer.ChunkContent.Generator
{
    /// <summary>
    /// Ore vein: a chain of blobs along a short random line, up to numberOfBlocks blocks, that
    /// replaces stone only. The spot may be given in world coordinates; the vein is laid into the
    /// chunk at its position within the chunk.
    /// </summary>
    public class WorldGenMinable : Decorator
    {
        private const byte StoneId = 1;

        private readonly byte _blockId;
        private readonly byte _metadata;
        private readonly int _numberOfBlocks;

        public WorldGenMinable(int blockId, int numberOfBlocks, int metadata)
        {
            // Ids and metadata above 255 are cut to their low byte.
            _blockId = (byte)blockId;
            _numberOfBlocks = numberOfBlocks;
            _metadata = (byte)metadata;
        }

        public override DecoratorType Type => DecoratorType.Mineable;

        public override void Decorate(BlockData[] blocks, short[][] heights, byte[][] biomes, System.Random random, int blockX, int blockY, int blockZ, IBlockDataFactory blockDataFactory)
        {
            var worldHeight = blocks.Length / 256;
            // & 15 maps world coordinates into 0..15, also for negative ones: -1 and -17 both
            // become 15.
            var localX = blockX & 15;
            var localZ = blockZ & 15;
            var angle = (float)(random.NextDouble() * System.Math.PI);
            var spread = _numberOfBlocks / 8f;
            // The + 8 and - 8 cancel. The two ends lie spread = _numberOfBlocks / 8 on either side
            // of the spot along the angle; with 8 blocks each end is 1 block from the spot.
            var x1 = localX + 8 + System.Math.Sin(angle) * spread - 8;
            var x2 = localX + 8 - System.Math.Sin(angle) * spread - 8;
            var z1 = localZ + 8 + System.Math.Cos(angle) * spread - 8;
            var z2 = localZ + 8 - System.Math.Cos(angle) * spread - 8;
            // Each end is 0 to 2 levels below blockY.
            var y1 = blockY + random.Next(3) - 2;
            var y2 = blockY + random.Next(3) - 2;

            // With _numberOfBlocks at 0 nothing is placed, so t is never computed with a zero
            // divisor.
            for (var i = 0; i < _numberOfBlocks; ++i)
            {
                var t = (double)i / _numberOfBlocks;
                var cx = x1 + (x2 - x1) * t;
                var cy = y1 + (y2 - y1) * t;
                var cz = z1 + (z2 - z1) * t;
                // The blobs are widest in the middle of the vein.
                var size = random.NextDouble() * _numberOfBlocks / 16.0;
                // At the ends the radius is (size + 1) / 2, and in the middle it is (2 size + 1) /
                // 2. With 16 blocks size stays below 1, so the middle radius stays below 1.5.
                var radius = ((System.Math.Sin(System.Math.PI * t) + 1.0) * size + 1.0) / 2.0;

                var minX = (int)System.Math.Floor(cx - radius);
                var minY = (int)System.Math.Floor(cy - radius);
                var minZ = (int)System.Math.Floor(cz - radius);
                var maxX = (int)System.Math.Floor(cx + radius);
                var maxY = (int)System.Math.Floor(cy + radius);
                var maxZ = (int)System.Math.Floor(cz + radius);

                for (var x = minX; x <= maxX; ++x)
                {
                    var dx = (x + 0.5 - cx) / radius;
                    // Blocks are tested at their centres with a strict < 1. Failing on x alone
                    // skips the whole slice before y and z are tried.
                    if (x < 0 || x > 15 || dx * dx >= 1.0)
                    {
                        continue;
                    }

                    for (var y = minY; y <= maxY; ++y)
                    {
                        var dy = (y + 0.5 - cy) / radius;
                        if (y < 0 || y >= worldHeight || dx * dx + dy * dy >= 1.0)
                        {
                            continue;
                        }

                        for (var z = minZ; z <= maxZ; ++z)
                        {
                            var dz = (z + 0.5 - cz) / radius;
                            if (z < 0 || z > 15 || dx * dx + dy * dy + dz * dz >= 1.0)
                            {
                                continue;
                            }

                            var index = z + (y << 4) + (x << Chunk.SIZE_YZ_BITS);
                            // Only stone is replaced, so a vein never overwrites ore, air or other
                            // blocks. A vein crossing the chunk edge is cut off there.
                            if (blocks[index].Id == StoneId)
                            {
                                blocks[index] = blockDataFactory.CreateBlockData(_blockId, _metadata, 31);
                            }
                        }
                    }
                }
            }
        }
    }
}
