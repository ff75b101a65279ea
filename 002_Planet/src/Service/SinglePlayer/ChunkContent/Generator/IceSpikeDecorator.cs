using Planet.Enums;
using Planet.Model.Map;
using Planet.Model.Map.Block;

namespace Planet.Service.Singleplayer.ChunkContent.Generator
{
    /// <summary>
    /// Spike of packed ice rising 7 to 12 blocks from snowy ground and narrowing to a point.
    /// </summary>
    public class IceSpikeDecorator : Decorator
    {
        private const byte PackedIceId = 174;

        public override DecoratorType Type => DecoratorType.IceSpikes;

        public override void Decorate(BlockData[] blocks, short[][] heights, byte[][] biomes, System.Random random, int blockX, int blockY, int blockZ, IBlockDataFactory blockDataFactory)
        {
            var worldHeight = blocks.Length / 256;
            var groundY = blockY - 1;
            // Needs the ground level and the sunken layer beneath it to lie above level 0.
            if (groundY < 1)
            {
                return;
            }

            var groundId = blocks[blockZ + (groundY << 4) + (blockX << Chunk.SIZE_YZ_BITS)].Id;
            // The spike grows only on these ground ids.
            if (groundId != 80 && groundId != 2 && groundId != 3)
            {
                return;
            }

            // The height is 7 to 12 and the base radius 1 or 2.
            var height = random.Next(6) + 7;
            var baseRadius = random.Next(2) + 1;

            // The spike sinks one layer into the ground so it stands firmly.
            for (var layer = -1; layer < height; ++layer)
            {
                var y = blockY + layer;
                if (y >= worldHeight)
                {
                    break;
                }

                // Example: with base radius 1 and height 10, layer 5 gives 0.5, which Math.Round
                // rounds to even, 0. From that layer up the spike is a single column.
                var radius = (int)System.Math.Round(baseRadius * (1f - (float)System.Math.Max(layer, 0) / height));
                for (var x = blockX - radius; x <= blockX + radius; ++x)
                {
                    for (var z = blockZ - radius; z <= blockZ + radius; ++z)
                    {
                        var dx = x - blockX;
                        var dz = z - blockZ;
                        // Parts outside 0..15 are dropped, so a spike near the chunk edge is cut
                        // off. The r²+r test fills the full 3x3 at radius 1; at radius 2 it drops
                        // the four corners.
                        if (x < 0 || x > 15 || z < 0 || z > 15 || dx * dx + dz * dz > radius * radius + radius)
                        {
                            continue;
                        }

                        var index = z + (y << 4) + (x << Chunk.SIZE_YZ_BITS);
                        var id = blocks[index].Id;
                        // Only empty cells and the listed ids turn to ice. Stone, logs and other
                        // blocks keep the spike from replacing them.
                        if (blocks[index].IsEmpty || id == 78 || id == 80 || id == 2 || id == 3 || id == 79)
                        {
                            blocks[index] = blockDataFactory.CreateBlockData(PackedIceId, 0, 31);
                        }
                    }
                }
            }
        }
    }
}
