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
    /// Forest with fewer trees and a carpet of flowers of every kind but the swamp orchid.
    /// </summary>
    public class BiomeGenFlowerForest : BiomeGenForest
    {
        /// <summary>
        /// Dandelion (37) and the red flower kinds (38): poppy, allium, azure bluet, four tulips
        /// and oxeye daisy.
        /// </summary>
        private static readonly byte[][] Flowers =
        {
            new byte[] {37, 0}, new byte[] {38, 0}, new byte[] {38, 2}, new byte[] {38, 3},
            new byte[] {38, 4}, new byte[] {38, 5}, new byte[] {38, 6}, new byte[] {38, 7}, new byte[] {38, 8}
        };

        public BiomeGenFlowerForest(IBlockDataFactory blockDataFactory, IBlockSet blockSet, IDecoratorFactory decoratorFactory, byte id, float baseHeight, float heightVariation, float rainfall) :
            base(blockDataFactory, blockSet, decoratorFactory, id, baseHeight, heightVariation, rainfall)
        {
            this.BiomeDecorator.Decorations = new List<DecoratorsPerChunk>
            {
                new DecoratorsPerChunk(6, decoratorFactory.CreateDecorator(DecoratorType.StandardTree)),
                new DecoratorsPerChunk(2, decoratorFactory.CreateDecorator(DecoratorType.Grass)),
                new DecoratorsPerChunk(100, decoratorFactory.CreateDecorator(DecoratorType.Flower)),
                new DecoratorsPerChunk(3, decoratorFactory.CreateDecorator(DecoratorType.DoublePlants))
            };
        }

        public override Couple<byte, byte> PickRandomFlower(System.Random rand, Vector3i position)
        {
            var flower = Flowers[rand.Next(Flowers.Length)];
            return new Couple<byte, byte>(flower[0], flower[1]);
        }

        /// <summary>
        /// Lilacs, rose bushes and peonies (metadata 1, 4 and 5).
        /// </summary>
        public override Couple<byte, byte> PickRandomDoubleGrass(System.Random rand, Vector3i position)
        {
            var kinds = new byte[] {1, 4, 5};
            return new Couple<byte, byte>(175, kinds[rand.Next(kinds.Length)]);
        }
    }
}
