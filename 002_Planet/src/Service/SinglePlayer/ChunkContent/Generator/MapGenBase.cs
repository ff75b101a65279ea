using Planet.Model.Map.Block;
using Planet.Service.Singleplayer.ChunkContent.Biome;

namespace Planet.Service.Singleplayer.ChunkContent.Generator
{
    /// <summary>
    /// Base for carvers that cut features such as ravines into the terrain. A feature may start in
    /// any chunk within range chunks of the one being generated, so every chunk around it is asked
    /// with its own random stream, derived from the world seed and the chunk's position.
    /// </summary>
    public abstract class MapGenBase
    {
        /// <summary>
        /// How many chunks away a feature may start and still reach the generated chunk.
        /// </summary>
        protected int range = 8;

        protected readonly IBlockDataFactory BlockDataFactory;
        protected readonly IBiomeLibrary BiomeLibrary;
        protected readonly int WorldHeight;

        protected MapGenBase(IBlockDataFactory blockDataFactory, IBiomeLibrary biomeLibrary, int worldHeight)
        {
            BlockDataFactory = blockDataFactory;
            BiomeLibrary = biomeLibrary;
            WorldHeight = worldHeight;
        }

        /// <summary>
        /// Carves into chunk, the content of chunk (chunkX, chunkZ), every feature that starts
        /// within range of it. The same seed and position always carve the same way.
        /// </summary>
        public void Generate(int seed, int chunkX, int chunkZ, Planet.Model.Map.ChunkContent chunk)
        {
            var random = new System.Random(seed);
            var xFactor = random.Next() | 1;
            var zFactor = random.Next() | 1;

            for (var x = chunkX - range; x <= chunkX + range; ++x)
            {
                for (var z = chunkZ - range; z <= chunkZ + range; ++z)
                {
                    var chunkSeed = unchecked(x * xFactor ^ z * zFactor ^ seed);
                    RecursiveGenerate(new System.Random(chunkSeed), x, z, chunkX, chunkZ, chunk);
                }
            }
        }

        protected static float NextFloat(System.Random random)
        {
            return (float)random.NextDouble();
        }

        /// <summary>
        /// Carves what starts in chunk (chunkX, chunkZ) into the content of chunk (originChunkX,
        /// originChunkZ).
        /// </summary>
        protected abstract void RecursiveGenerate(System.Random rand, int chunkX, int chunkZ, int originChunkX, int originChunkZ, Planet.Model.Map.ChunkContent chunkPrimerIn);
    }
}
