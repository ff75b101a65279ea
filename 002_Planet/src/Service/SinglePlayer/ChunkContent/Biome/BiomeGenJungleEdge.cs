using System.Collections.Generic;
using Planet.Enums;
using Planet.Model.Map.Block;
using Planet.Model.Singleplayer;
using Planet.Service.Singleplayer.ChunkContent.Generator;

namespace Planet.Service.Singleplayer.ChunkContent.Biome
{
    /// <summary>
    /// Fringe of a jungle: the same plants and animals, but only a few trees and bushes and no huge
    /// jungle trees.
    /// </summary>
    public class BiomeGenJungleEdge : BiomeGenJungle
    {
        public BiomeGenJungleEdge(IBlockDataFactory blockDataFactory, IBlockSet blockSet, IDecoratorFactory decoratorFactory, byte id, float baseHeight, float heightVariation, float rainfall) :
            base(blockDataFactory, blockSet, decoratorFactory, id, baseHeight, heightVariation, rainfall)
        {
            // Set after the base constructor, so this value overrides the one BiomeGenJungle sets.
            Temperature = 0.95f;
            // Replaces the inherited list outright. Leaving out the jungle's giant-tree entry is
            // what keeps huge trees off the edge.
            this.BiomeDecorator.Decorations = new List<DecoratorsPerChunk>
            {
                new DecoratorsPerChunk(2, decoratorFactory.CreateDecorator(DecoratorType.StandardTree)),
                new DecoratorsPerChunk(2, decoratorFactory.CreateDecorator(DecoratorType.ShrubTree)),
                new DecoratorsPerChunk(25, decoratorFactory.CreateDecorator(DecoratorType.Grass)),
                new DecoratorsPerChunk(4, decoratorFactory.CreateDecorator(DecoratorType.Flower))
            };
        }
    }
}
