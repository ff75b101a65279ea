using Planet.Enums;
using Planet.Model.Map;
using Planet.Model.Map.Block;

namespace Planet.Service.Singleplayer.ChunkContent.Generator
{
    /// <summary>
    /// Runs once over the whole chunk: in every column of a cold biome (temperature below 0.15)
    /// water at the surface freezes to ice and solid ground gets a layer of snow.
    /// </summary>
    public class SnowDecorator : Decorator
    {
        private const byte IceId = 79;
        private const byte SnowLayerId = 78;

        public override DecoratorType Type => DecoratorType.Snow;

        public override void Decorate(BlockData[] blocks, short[][] heights, byte[][] biomes, System.Random random, int blockX, int blockY, int blockZ, IBlockDataFactory blockDataFactory)
        {
            // Each level holds 256 blocks (16 x 16), so this is the number of levels.
            var worldHeight = blocks.Length / 256;

            for (var x = 0; x < 16; ++x)
            {
                for (var z = 0; z < 16; ++z)
                {
                    // A temperature of exactly 0.15 counts as warm.
                    if (BiomeLibrary.BiomesList[biomes[x][z]].Temperature >= 0.15f)
                    {
                        continue;
                    }

                    // The height is the first block above the surface, so the surface is y - 1. y
                    // >= 1 keeps that index at zero or more, and y < worldHeight keeps the block
                    // above inside the array.
                    var y = heights[x][z];
                    if (y < 1 || y >= worldHeight)
                    {
                        continue;
                    }

                    var surface = z + ((y - 1) << 4) + (x << Chunk.SIZE_YZ_BITS);
                    var above = z + (y << 4) + (x << Chunk.SIZE_YZ_BITS);
                    var surfaceId = blocks[surface].Id;

                    // Water is frozen instead of covered. Because of the else, freshly frozen
                    // water gets no snow in this pass, and existing ice gets none either.
                    if (surfaceId == 8 || surfaceId == 9)
                    {
                        blocks[surface] = blockDataFactory.CreateBlockData(IceId, 0, 31);
                    }
                    else if (blocks[above].IsEmpty && blocks[surface].IsOpaque && surfaceId != IceId && surfaceId != 174)
                    {
                        blocks[above] = blockDataFactory.CreateBlockData(SnowLayerId, 0, 31);
                    }
                }
            }
        }
    }
}
