/*
 * Sand beach biome with sand top and filler, so GenerateBiomeTerrain applies its one-time sand
 * extension, and with no passive creatures. Temperature 0.8 is above 0.15, so underwater air tops
 * become water, not ice.
 */
using Planet.Enums;
using Planet.Model.Map.Block;
using Planet.Model.Singleplayer;
using Planet.Service.Singleplayer.ChunkContent.Generator;

namespace Planet.Service.Singleplayer.ChunkContent.Biome
{
    public class BiomeGenBeach : BiomeGenBase
    {
        public BiomeGenBeach(IBlockDataFactory blockDataFactory, IBlockSet blockSet, IDecoratorFactory decoratorFactory, byte id, float baseHeight, float heightVariation, float rainfall) : 
            base(blockDataFactory, blockSet, decoratorFactory, id, baseHeight, heightVariation, rainfall)
        {
            Temperature = 0.8f;
            IsCanPrecipitate = true;
            SpawnableCreatureList.Clear();
            TopBlock = new ItemKey((int)BlockType.Sand, 0);
            FillerBlock = new ItemKey((int)BlockType.Sand, 0);
        }
    }
}
