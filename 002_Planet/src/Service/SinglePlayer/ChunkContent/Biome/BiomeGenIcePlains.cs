using System.Collections.Generic;
using Planet.Enums;
using Planet.Model.Map.Block;
using Planet.Model.Singleplayer;
using Planet.Service.Singleplayer.ChunkContent.Generator;

namespace Planet.Service.Singleplayer.ChunkContent.Biome
{
    /// <summary>
    /// Frozen plain under snow, with rare spruces; only rabbits spawn among the animals.
    /// </summary>
    public class BiomeGenIcePlains : BiomeGenBase
    {
        public BiomeGenIcePlains(IBlockDataFactory blockDataFactory, IBlockSet blockSet, IDecoratorFactory decoratorFactory, byte id, float baseHeight, float heightVariation, float rainfall) :
            base(blockDataFactory, blockSet, decoratorFactory, id, baseHeight, heightVariation, rainfall)
        {
            Temperature = 0f;
            IsCanPrecipitate = true;
            // Cleared first, so rabbits are the only creature this biome spawns.
            SpawnableCreatureList.Clear();
            SpawnableCreatureList.Add(new SpawnListEntry(EntityType.Rabbit, 10, 2, 3));
            // Replaces the base decoration list; one tree entry here against ten in the forest.
            this.BiomeDecorator.Decorations = new List<DecoratorsPerChunk>
            {
                new DecoratorsPerChunk(1, decoratorFactory.CreateDecorator(DecoratorType.StandardTree)),
                new DecoratorsPerChunk(1, decoratorFactory.CreateDecorator(DecoratorType.Snow))
            };
        }

        /// <summary>
        /// Spruce wood and leaves.
        /// </summary>
        public override TreeData PickRandomTree(System.Random rand, Planet.Tools.Map.Vector3i position)
        {
            // Draws nothing from rand, so the random sequence is not advanced here.
            return new TreeData(17, 1, 18, 1);
        }
    }
}
