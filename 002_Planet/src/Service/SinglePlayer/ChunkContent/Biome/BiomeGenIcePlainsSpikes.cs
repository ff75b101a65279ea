using System.Collections.Generic;
using Planet.Enums;
using Planet.Model.Map.Block;
using Planet.Model.Singleplayer;
using Planet.Service.Singleplayer.ChunkContent.Generator;

namespace Planet.Service.Singleplayer.ChunkContent.Biome
{
    /// <summary>
    /// Ice plain covered in snow blocks, with spikes of packed ice and frozen paths and no trees.
    /// </summary>
    public class BiomeGenIcePlainsSpikes : BiomeGenIcePlains
    {
        /// <summary>
        /// Only the top block and the decoration list change; everything else comes from
        /// BiomeGenIcePlains.
        /// </summary>
        public BiomeGenIcePlainsSpikes(IBlockDataFactory blockDataFactory, IBlockSet blockSet, IDecoratorFactory decoratorFactory, byte id, float baseHeight, float heightVariation, float rainfall) :
            base(blockDataFactory, blockSet, decoratorFactory, id, baseHeight, heightVariation, rainfall)
        {
            TopBlock = new ItemKey(80, 0);
            // Assigning a new list replaces whatever the base constructor set, so no inherited
            // decoration carries over.
            this.BiomeDecorator.Decorations = new List<DecoratorsPerChunk>
            {
                new DecoratorsPerChunk(3, decoratorFactory.CreateDecorator(DecoratorType.IceSpikes)),
                new DecoratorsPerChunk(2, decoratorFactory.CreateDecorator(DecoratorType.IcePath)),
                new DecoratorsPerChunk(1, decoratorFactory.CreateDecorator(DecoratorType.Snow))
            };
        }
    }
}
