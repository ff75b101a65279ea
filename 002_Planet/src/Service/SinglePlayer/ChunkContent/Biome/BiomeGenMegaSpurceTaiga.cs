using Planet.Enums;
using Planet.Model.Map.Block;

namespace Planet.Service.Singleplayer.ChunkContent.Biome
{
    /// <summary>
    /// Mega taiga whose giant trees are spruces with conical crowns.
    /// </summary>
    public class BiomeGenMegaSpurceTaiga : BiomeGenMegaTaiga
    {
        /// <summary>
        /// Differs from BiomeGenMegaTaiga only in temperature and in the giant tree type.
        /// </summary>
        public BiomeGenMegaSpurceTaiga(IBlockDataFactory blockDataFactory, IBlockSet blockSet, IDecoratorFactory decoratorFactory, byte id, float baseHeight, float heightVariation, float rainfall) :
            base(blockDataFactory, blockSet, decoratorFactory, id, baseHeight, heightVariation, rainfall)
        {
            Temperature = 0.25f;
        }

        /// <summary>
        /// BiomeGenMegaTaiga asks this property which giant tree to plant.
        /// </summary>
        protected override DecoratorType MegaTreeType => DecoratorType.MegaSpurceTree;
    }
}
