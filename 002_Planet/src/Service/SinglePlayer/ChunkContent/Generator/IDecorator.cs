/*
 * Declares a decorator identified by its DecoratorType that edits block data using height and
 * biome grids, a random source and a block-data factory; SetBiomeLibrary supplies the biome
 * lookups separately.
 */
using Planet.Enums;
using Planet.Model.Map.Block;
using Planet.Service.Singleplayer.ChunkContent.Biome;

namespace Planet.Service.Singleplayer.ChunkContent.Generator
{
    public interface IDecorator
    {
        DecoratorType Type { get; }

        /// <summary>
        /// blocks is a flat array, while heights and biomes are jagged arrays.
        /// </summary>
        void Decorate(
            BlockData[] blocks, 
            short[][] heights,
            byte[][] biomes, 
            System.Random random, 
            int blockX, 
            int blockY, 
            int blockZ, 
            IBlockDataFactory blockDataFactory);

        void SetBiomeLibrary(IBiomeLibrary biomeLibrary);
    }
}
