using System.Collections.Generic;
using Planet.Enums;
using Planet.Model.Map.Block;
using Planet.Model.Singleplayer;
using Planet.Service.Singleplayer.ChunkContent.Generator;
using Planet.Tools.Map;

namespace Planet.Service.Singleplayer.ChunkContent.Biome
{
    /// <summary>
    /// Dark forest under a closed roof of broad dark oaks, with huge mushrooms between them.
    /// </summary>
    public class BiomeGenRoofedForest : BiomeGenBase
    {
        /// <summary>
        /// Besides the tree decorators, trees picked through PickRandomTree all come out alike; see
        /// below.
        /// </summary>
        public BiomeGenRoofedForest(IBlockDataFactory blockDataFactory, IBlockSet blockSet, IDecoratorFactory decoratorFactory, byte id, float baseHeight, float heightVariation, float rainfall) :
            base(blockDataFactory, blockSet, decoratorFactory, id, baseHeight, heightVariation, rainfall)
        {
            Temperature = 0.7f;
            IsCanPrecipitate = true;
            this.BiomeDecorator.Decorations = new List<DecoratorsPerChunk>
            {
                new DecoratorsPerChunk(2, decoratorFactory.CreateDecorator(DecoratorType.HugeMushroom)),
                new DecoratorsPerChunk(8, decoratorFactory.CreateDecorator(DecoratorType.CanopyTree)),
                new DecoratorsPerChunk(2, decoratorFactory.CreateDecorator(DecoratorType.StandardTree)),
                new DecoratorsPerChunk(2, decoratorFactory.CreateDecorator(DecoratorType.Grass)),
                new DecoratorsPerChunk(1, decoratorFactory.CreateDecorator(DecoratorType.Flower)),
                new DecoratorsPerChunk(2, decoratorFactory.CreateDecorator(DecoratorType.Mushroom))
            };
        }

        /// <summary>
        /// The darkest wood the log block knows, spruce, with its leaves.
        /// </summary>
        public override TreeData PickRandomTree(System.Random rand, Vector3i position)
        {
            // rand and position are ignored. Every tree this biome picks gets the same log and
            // leaves, and picking consumes no random numbers.
            return new TreeData(17, 1, 18, 1);
        }
    }
}
