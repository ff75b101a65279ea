using Planet.Enums;
using Planet.Model.Map;
using Planet.Model.Map.Block;

namespace Planet.Service.Singleplayer.ChunkContent.Generator
{
    /// <summary>
    /// Disc of packed ice, radius 2 to 4, laid into the ground in place of dirt, grass, snow and
    /// ice.
    /// </summary>
    public class IcePathDecorator : Decorator
    {
        private const byte PackedIceId = 174;

        public override DecoratorType Type => DecoratorType.IcePath;

        public override void Decorate(BlockData[] blocks, short[][] heights, byte[][] biomes, System.Random random, int blockX, int blockY, int blockZ, IBlockDataFactory blockDataFactory)
        {
            var worldHeight = blocks.Length / 256;
            var radius = random.Next(3) + 2;

            for (var x = blockX - radius; x <= blockX + radius; ++x)
            {
                for (var z = blockZ - radius; z <= blockZ + radius; ++z)
                {
                    var dx = x - blockX;
                    var dz = z - blockZ;
                    if (x < 0 || x > 15 || z < 0 || z > 15 || dx * dx + dz * dz > radius * radius)
                    {
                        continue;
                    }

                    // One layer above and one below the ground are replaced as well, so the
                    // path follows small steps.
                    var ground = heights[x][z] - 1;
                    for (var y = ground - 1; y <= ground + 1; ++y)
                    {
                        if (y < 0 || y >= worldHeight)
                        {
                            continue;
                        }

                        var index = z + (y << 4) + (x << Chunk.SIZE_YZ_BITS);
                        var id = blocks[index].Id;
                        if (id == 2 || id == 3 || id == 78 || id == 79 || id == 80)
                        {
                            blocks[index] = blockDataFactory.CreateBlockData(PackedIceId, 0, 31);
                        }
                    }
                }
            }
        }
    }
}
