using System.Collections.Generic;
using Planet.Enums;
using Planet.Model.Map.Block;
using Planet.Model.Singleplayer;
using Planet.Service.Singleplayer.ChunkContent.Generator;
using Planet.Tools.Map;

namespace Planet.Service.Singleplayer.ChunkContent.Biome
{
    /// <summary>
    /// Dense forest of oaks with some birches, where wolves also spawn.
    /// </summary>
    public class BiomeGenForest : BiomeGenBase
    {
        public BiomeGenForest(IBlockDataFactory blockDataFactory, IBlockSet blockSet, IDecoratorFactory decoratorFactory, byte id, float baseHeight, float heightVariation, float rainfall) :
            base(blockDataFactory, blockSet, decoratorFactory, id, baseHeight, heightVariation, rainfall)
        {
            Temperature = 0.7f;
            IsCanPrecipitate = true;
            // Wolves are added to the base creature list without clearing it, so the creatures of
            // the base biome still spawn here too.
            SpawnableCreatureList.Add(new SpawnListEntry(EntityType.Wolf, 5, 4, 4));
            // Replaces the base decoration list; trees get the largest count here, 10 against 2, 2
            // and 1.
            this.BiomeDecorator.Decorations = new List<DecoratorsPerChunk>
            {
                new DecoratorsPerChunk(10, decoratorFactory.CreateDecorator(DecoratorType.StandardTree)),
                new DecoratorsPerChunk(2, decoratorFactory.CreateDecorator(DecoratorType.Grass)),
                new DecoratorsPerChunk(2, decoratorFactory.CreateDecorator(DecoratorType.Flower)),
                new DecoratorsPerChunk(1, decoratorFactory.CreateDecorator(DecoratorType.Mushroom))
            };
        }

        /// <summary>
        /// One tree in five is a birch, the rest oaks.
        /// </summary>
        public override TreeData PickRandomTree(System.Random rand, Vector3i position)
        {
            // The position is ignored; the choice draws exactly one value from rand on each call.
            return rand.Next(5) == 0 ? new TreeData(17, 2, 18, 2) : new TreeData(17, 0, 18, 0);
        }
    }
}
