/*
 * Hot, dry sand biome with Temperature 1, no precipitation, sand top and filler, and a decorator
 * list of cactus, dead bush and sugar cane. Both spawn lists filled by the base constructor are
 * emptied and rebuilt.
 */
using System.Collections.Generic;
using Planet.Enums;
using Planet.Model.Map.Block;
using Planet.Model.Singleplayer;
using Planet.Service.Singleplayer.ChunkContent.Generator;

namespace Planet.Service.Singleplayer.ChunkContent.Biome
{
    public class BiomeGenDesert : BiomeGenBase
    {
        public BiomeGenDesert(IBlockDataFactory blockDataFactory, IBlockSet blockSet, IDecoratorFactory decoratorFactory, byte id, float baseHeight, float heightVariation, float rainfall) : 
            base(blockDataFactory, blockSet, decoratorFactory, id, baseHeight, heightVariation, rainfall)
        {
            Temperature = 1f;
            // Sand filler also enables the one-time sand extension in GenerateBiomeTerrain.
            TopBlock = new ItemKey((int)BlockType.Sand, 0);
            FillerBlock = new ItemKey((int)BlockType.Sand, 0);
            IsCanPrecipitate = false;
            this.BiomeDecorator.Decorations = new List<DecoratorsPerChunk>
            {
                new DecoratorsPerChunk(10, decoratorFactory.CreateDecorator(DecoratorType.Cactus)),
                new DecoratorsPerChunk(2, decoratorFactory.CreateDecorator(DecoratorType.DeadBush)),
                new DecoratorsPerChunk(50, decoratorFactory.CreateDecorator(DecoratorType.SugarCane))
            };
            // Clear comes first because the base constructor already added its five creatures;
            // adding without it would mix them with these three.
            SpawnableCreatureList.Clear();
            SpawnableCreatureList.Add(new SpawnListEntry(EntityType.Goat, 25, 4, 4));
            SpawnableCreatureList.Add(new SpawnListEntry(EntityType.Camel, 35, 4, 4));
            SpawnableCreatureList.Add(new SpawnListEntry(EntityType.Ostrich, 10, 3, 4));
            // The rebuilt monster list matches the base one except that Scorpion, with 2 in place
            // of 100, replaces Spider; the other four entries keep the base numbers.
            SpawnableMonsterList.Clear();
            SpawnableMonsterList.Add(new SpawnListEntry(EntityType.Scorpion, 2, 1, 3));
            SpawnableMonsterList.Add(new SpawnListEntry(EntityType.Zombie, 100, 4, 4));
            SpawnableMonsterList.Add(new SpawnListEntry(EntityType.Skeleton, 100, 4, 4));
            SpawnableMonsterList.Add(new SpawnListEntry(EntityType.Witch, 5, 1, 2));
            SpawnableMonsterList.Add(new SpawnListEntry(EntityType.Creeper, 25, 1, 3));
        }
    }
}
