using Planet.Enums;
using Planet.Model.Map;
using Planet.Model.Map.Block;

namespace Planet.Service.Singleplayer.ChunkContent.Generator
{
    /// <summary>
    /// Lake of water or lava in a 16 x 8 x 16 box of the chunk, shaped by four to seven merged
    /// blobs: the lower half filled with the liquid, the upper half cleared. A lake that would
    /// spill over an open side or touch another liquid above its surface is not made.
    /// </summary>
    public class WorldGenLakes : Decorator
    {
        private const int BoxHeight = 8;
        private const int SurfaceLayer = 4;

        private readonly byte _blockId;

        public WorldGenLakes(int blockId)
        {
            _blockId = (byte)blockId;
        }

        public override DecoratorType Type => DecoratorType.Lakes;

        public override void Decorate(BlockData[] blocks, short[][] heights, byte[][] biomes, System.Random random, int blockX, int blockY, int blockZ, IBlockDataFactory blockDataFactory)
        {
            var worldHeight = blocks.Length / 256;

            // Sinks from the spot through the air down to the ground.
            while (blockY > 5 && blockY < worldHeight && blocks[Index(8, blockY, 8)].IsEmpty)
            {
                --blockY;
            }

            if (blockY <= SurfaceLayer || blockY + BoxHeight - SurfaceLayer >= worldHeight)
            {
                return;
            }

            var baseY = blockY - SurfaceLayer;
            var shape = new bool[16 * 16 * BoxHeight];
            var blobs = random.Next(4) + 4;

            for (var i = 0; i < blobs; ++i)
            {
                var sizeX = random.NextDouble() * 6.0 + 3.0;
                var sizeY = random.NextDouble() * 4.0 + 2.0;
                var sizeZ = random.NextDouble() * 6.0 + 3.0;
                var centerX = random.NextDouble() * (16.0 - sizeX - 2.0) + 1.0 + sizeX / 2.0;
                var centerY = random.NextDouble() * (BoxHeight - sizeY - 4.0) + 2.0 + sizeY / 2.0;
                var centerZ = random.NextDouble() * (16.0 - sizeZ - 2.0) + 1.0 + sizeZ / 2.0;

                for (var x = 1; x < 15; ++x)
                {
                    for (var z = 1; z < 15; ++z)
                    {
                        for (var y = 1; y < BoxHeight - 1; ++y)
                        {
                            var dx = (x - centerX) / (sizeX / 2.0);
                            var dy = (y - centerY) / (sizeY / 2.0);
                            var dz = (z - centerZ) / (sizeZ / 2.0);
                            if (dx * dx + dy * dy + dz * dz < 1.0)
                            {
                                shape[Shape(x, y, z)] = true;
                            }
                        }
                    }
                }
            }

            // Every cell next to the lake: above the surface it must not hold liquid, below it it
            // must be solid or the lake's own liquid.
            for (var x = 0; x < 16; ++x)
            {
                for (var z = 0; z < 16; ++z)
                {
                    for (var y = 0; y < BoxHeight; ++y)
                    {
                        if (shape[Shape(x, y, z)] || !IsNextToShape(shape, x, y, z))
                        {
                            continue;
                        }

                        var blockData = blocks[Index(x, baseY + y, z)];
                        if (y >= SurfaceLayer && blockData.IsFluid)
                        {
                            return;
                        }

                        if (y < SurfaceLayer && !blockData.IsOpaque && blockData.Id != _blockId)
                        {
                            return;
                        }
                    }
                }
            }

            for (var x = 0; x < 16; ++x)
            {
                for (var z = 0; z < 16; ++z)
                {
                    for (var y = 0; y < BoxHeight; ++y)
                    {
                        if (shape[Shape(x, y, z)])
                        {
                            blocks[Index(x, baseY + y, z)] = y >= SurfaceLayer
                                ? blockDataFactory.CreateBlockData((byte)0)
                                : blockDataFactory.CreateBlockData(_blockId, 0, 31);
                        }
                    }
                }
            }

            for (var x = 0; x < 16; ++x)
            {
                for (var z = 0; z < 16; ++z)
                {
                    for (var y = SurfaceLayer; y < BoxHeight; ++y)
                    {
                        // Dirt laid bare on the shore of a water lake grows grass again.
                        if (_blockId != 11 && shape[Shape(x, y, z)] && blocks[Index(x, baseY + y - 1, z)].Id == 3)
                        {
                            blocks[Index(x, baseY + y - 1, z)] = blockDataFactory.CreateBlockData(2, 0, 31);
                        }
                    }

                    for (var y = 0; y < BoxHeight; ++y)
                    {
                        // A lava lake is walled with stone where it meets solid ground below its
                        // surface, and now and then above it.
                        if (_blockId == 11 && !shape[Shape(x, y, z)] && IsNextToShape(shape, x, y, z)
                            && (y < SurfaceLayer || random.Next(2) != 0) && blocks[Index(x, baseY + y, z)].IsOpaque)
                        {
                            blocks[Index(x, baseY + y, z)] = blockDataFactory.CreateBlockData(1, 0, 31);
                        }
                    }
                }
            }
        }

        private static int Index(int x, int y, int z)
        {
            return z + (y << 4) + (x << Chunk.SIZE_YZ_BITS);
        }

        private static bool IsNextToShape(bool[] shape, int x, int y, int z)
        {
            return x < 15 && shape[Shape(x + 1, y, z)] || x > 0 && shape[Shape(x - 1, y, z)]
                   || z < 15 && shape[Shape(x, y, z + 1)] || z > 0 && shape[Shape(x, y, z - 1)]
                   || y < BoxHeight - 1 && shape[Shape(x, y + 1, z)] || y > 0 && shape[Shape(x, y - 1, z)];
        }

        private static int Shape(int x, int y, int z)
        {
            return (x * 16 + z) * BoxHeight + y;
        }
    }
}
