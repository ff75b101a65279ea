/*
 * Snowy beach biome with IceSnow top and filler and no passive creatures. Temperature 0.05 is
 * below 0.15, so air tops below sea level in GenerateBiomeTerrain become IceSnow instead of still
 * water.
 */
using Planet.Enums;
using Planet.Model.Map.Block;
using Planet.Model.Singleplayer;
using Planet.Service.Singleplayer.ChunkContent.Generator;

namespace Planet.Service.Singleplayer.ChunkContent.Biome
{
    public class BiomeGenColdBeach : BiomeGenBase
    {
        public BiomeGenColdBeach(IBlockDataFactory blockDataFactory, IBlockSet blockSet, IDecoratorFactory decoratorFactory, byte id, float baseHeight, float heightVariation, float rainfall) : 
            base(blockDataFactory, blockSet, decoratorFactory, id, baseHeight, heightVariation, rainfall)
        {
            Temperature = 0.05f;
            IsCanPrecipitate = true;
            SpawnableCreatureList.Clear();
            TopBlock = new ItemKey((int)BlockType.IceSnow, 0);
            FillerBlock = new ItemKey((int)BlockType.IceSnow, 0);
        }

    }
}
