/*
 * Declares two operations on one chunk's content that share an int biome array: GenerateTerrain
 * takes the chunk position and a noise block offset.
 */
using Planet.Model.Map;
using Planet.Tools.Map;

namespace Planet.Service.Singleplayer.ChunkContent.Generator
{
    public interface ITerrainGenerationMethod
    {
        void GenerateTerrain(
            Vector2i chunk,
            int noiseBlockOffset,
            IChunkContent chunkContent,
            int[] biomes);

        /// <summary>
        /// ReplaceBiomeBlocks takes a seed instead of a noise offset.
        /// </summary>
        void ReplaceBiomeBlocks(
            Vector2i position,
            int seed,
            IChunkContent chunkContent,
            int[] biomes);
    }
}
