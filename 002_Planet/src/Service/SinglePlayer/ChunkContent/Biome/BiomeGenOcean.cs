using Planet.Model.Map.Block;

namespace Planet.Service.Singleplayer.ChunkContent.Biome
{
    /// <summary>
    /// Open water over a floor of the default blocks; no land animals spawn here and nothing is
    /// planted.
    /// </summary>
    public class BiomeGenOcean : BiomeGenBase
    {
        public BiomeGenOcean(IBlockDataFactory blockDataFactory, IBlockSet blockSet, IDecoratorFactory decoratorFactory, byte id, float baseHeight, float heightVariation, float rainfall) :
            base(blockDataFactory, blockSet, decoratorFactory, id, baseHeight, heightVariation, rainfall)
        {
            Temperature = 0.5f;
            IsCanPrecipitate = true;
            SpawnableCreatureList.Clear();
        }
    }
}
