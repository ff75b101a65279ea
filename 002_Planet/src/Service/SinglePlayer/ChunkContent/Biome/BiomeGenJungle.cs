using System.Collections.Generic;
using Planet.Enums;
using Planet.Model.Map.Block;
using Planet.Model.Singleplayer;
using Planet.Service.Singleplayer.ChunkContent.Generator;
using Planet.Tools;
using Planet.Tools.Map;

namespace Planet.Service.Singleplayer.ChunkContent.Biome
{
    /// <summary>
    /// Hot, wet jungle: huge jungle trees with vines, many smaller jungle trees and bushes, and
    /// thick grass and ferns. Ocelots and chickens spawn here.
    /// </summary>
    public class BiomeGenJungle : BiomeGenBase
    {
        public BiomeGenJungle(IBlockDataFactory blockDataFactory, IBlockSet blockSet, IDecoratorFactory decoratorFactory, byte id, float baseHeight, float heightVariation, float rainfall) :
            base(blockDataFactory, blockSet, decoratorFactory, id, baseHeight, heightVariation, rainfall)
        {
            Temperature = 0.95f;
            IsCanPrecipitate = true;
            SpawnableMonsterList.Add(new SpawnListEntry(EntityType.Ocelot, 2, 1, 1));
            SpawnableCreatureList.Add(new SpawnListEntry(EntityType.Chicken, 10, 4, 4));
            this.BiomeDecorator.Decorations = new List<DecoratorsPerChunk>
            {
                new DecoratorsPerChunk(4, decoratorFactory.CreateDecorator(DecoratorType.MegaJungle)),
                new DecoratorsPerChunk(20, decoratorFactory.CreateDecorator(DecoratorType.StandardTree)),
                new DecoratorsPerChunk(20, decoratorFactory.CreateDecorator(DecoratorType.ShrubTree)),
                new DecoratorsPerChunk(25, decoratorFactory.CreateDecorator(DecoratorType.Grass)),
                new DecoratorsPerChunk(4, decoratorFactory.CreateDecorator(DecoratorType.Flower))
            };
        }

        /// <summary>
        /// One plant in four is a fern, the rest tall grass.
        /// </summary>
        public override Couple<byte, byte> PickRandomGrass(System.Random rand, Vector3i position)
        {
            return rand.Next(4) == 0 ? new Couple<byte, byte>(31, 2) : new Couple<byte, byte>(31, 1);
        }

        /// <summary>
        /// Jungle wood and leaves.
        /// </summary>
        public override TreeData PickRandomTree(System.Random rand, Vector3i position)
        {
            return new TreeData(17, 3, 18, 3);
        }
    }
}
