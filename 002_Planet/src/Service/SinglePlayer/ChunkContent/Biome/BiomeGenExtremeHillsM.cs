/*
 * Picks the top and filler blocks of one terrain column from its noise value, then has the base
 * extreme-hills generation lay the column down. The choice travels through the shared TopBlock and
 * FillerBlock fields, so they have to be set before the base call.
 */
using Planet.Model.Map;
using Planet.Model.Map.Block;
using Planet.Model.Singleplayer;

namespace Planet.Service.Singleplayer.ChunkContent.Biome
{
    /// <summary>
    /// Extreme hills whose high-noise slopes are bare stone and gravel instead of grass.
    /// </summary>
    public class BiomeGenExtremeHillsM : BiomeGenExtremeHills
    {
        public BiomeGenExtremeHillsM(IBlockDataFactory blockDataFactory, IBlockSet blockSet, IDecoratorFactory decoratorFactory, byte id, float baseHeight, float heightVariation, float rainfall) :
            base(blockDataFactory, blockSet, decoratorFactory, id, baseHeight, heightVariation, rainfall)
        {
        }

        public override void GenTerrainBlocks(System.Random random, IChunkContent chunkContent, int x, int z, float noiseValue, int seaLevel)
        {
            // Reset per column, since one biome object serves every column.
            TopBlock = new ItemKey(2, 0);
            FillerBlock = new ItemKey(3, 0);

            // Noise above 1.0 or below -1.0 uses one block for both top and filler. For example,
            // 1.3 takes the first branch, while 0.4 keeps the defaults.
            if (noiseValue > 1.0f)
            {
                TopBlock = new ItemKey(1, 0);
                FillerBlock = new ItemKey(1, 0);
            }
            else if (noiseValue < -1.0f)
            {
                TopBlock = new ItemKey(13, 0);
                FillerBlock = new ItemKey(13, 0);
            }

            // Must come last, because the base generation reads the fields set above.
            base.GenTerrainBlocks(random, chunkContent, x, z, noiseValue, seaLevel);
        }
    }
}
