using Planet.Enums;
using Planet.Model.Map;
using Planet.Model.Map.Block;
using Planet.Tools.Map;

namespace Planet.Service.Singleplayer.ChunkContent.Generator
{
    /// <summary>
    /// Two-block plants of the biome's kind on grass and dirt; the upper half carries the top-part
    /// bit 8 over the kind.
    /// </summary>
    public class WorldGenDoublePlants : Decorator
    {
        public override DecoratorType Type => DecoratorType.DoublePlants;

        public override void Decorate(BlockData[] blocks, short[][] heights, byte[][] biomes, System.Random random, int blockX, int blockY, int blockZ, IBlockDataFactory blockDataFactory)
        {
            var worldHeight = blocks.Length / 256;

            for (var i = 0; i < 8; ++i)
            {
                var x = blockX + random.Next(4) - random.Next(4);
                var z = blockZ + random.Next(4) - random.Next(4);
                if (x < 0 || x > 15 || z < 0 || z > 15)
                {
                    continue;
                }

                var y = heights[x][z];
                // heights gives the first free block, and both y and y + 1 must fit below
                // worldHeight for the two halves.
                if (y < 1 || y + 1 >= worldHeight)
                {
                    continue;
                }

                var groundId = blocks[z + ((y - 1) << 4) + (x << Chunk.SIZE_YZ_BITS)].Id;
                var lower = z + (y << 4) + (x << Chunk.SIZE_YZ_BITS);
                var upper = z + ((y + 1) << 4) + (x << Chunk.SIZE_YZ_BITS);
                // Both halves must be free, so a plant is never left with only one half.
                if ((groundId != 2 && groundId != 3) || !blocks[lower].IsEmpty || !blocks[upper].IsEmpty)
                {
                    continue;
                }

                // This also draws from random, so the draw order here decides the later attempts
                // for a seed.
                var plant = BiomeLibrary.BiomesList[biomes[x][z]].PickRandomDoubleGrass(random, new Vector3i(x, y, z));
                blocks[lower] = blockDataFactory.CreateBlockData(plant.First, plant.Second, 31);
                // The kind must leave bit 8 clear, or the lower half would also read as a top
                // part.
                blocks[upper] = blockDataFactory.CreateBlockData(plant.First, (byte)(plant.Second | 8), 31);
            }
        }
    }
}
