using Planet.Model.Map.Block;

namespace Planet.Service.Singleplayer.ChunkContent.Biome
{
    /// <summary>
    /// Shallow channel of water cut through the land; no land animals spawn in it.
    /// </summary>
    public class BiomeGenRiver : BiomeGenBase
    {
        public BiomeGenRiver(IBlockDataFactory blockDataFactory, IBlockSet blockSet, IDecoratorFactory decoratorFactory, byte id, float baseHeight, float heightVariation, float rainfall) :
            base(blockDataFactory, blockSet, decoratorFactory, id, baseHeight, heightVariation, rainfall)
        {
            Temperature = 0.5f;
            IsCanPrecipitate = true;
            SpawnableCreatureList.Clear();
        }
    }
}
