/*
 * Cold hills biome that, after the normal decorator pass, scatters seven extra veins per chunk
 * with a WorldGenMinable built for Stoneblock. Temperature 0.2 is above 0.15, so underwater air
 * tops still become water.
 */
using System.Collections.Generic;
using Planet.Enums;
using Planet.Model.Map;
using Planet.Model.Map.Block;
using Planet.Model.Singleplayer;
using Planet.Service.Singleplayer.ChunkContent.Generator;

namespace Planet.Service.Singleplayer.ChunkContent.Biome
{
    public class BiomeGenExtremeHills : BiomeGenBase
    {
        /// <summary>
        /// Field initializer: created once per biome instance, before the base constructor runs,
        /// and reused for every chunk.
        /// </summary>
        private readonly IDecorator _silverfishGenerator = new WorldGenMinable((int) BlockType.Stoneblock, 9, 0);

        /// <summary>
        /// Own generator seeded from the clock; the veins use the random passed to Decorate so
        /// they follow the world seed.
        /// </summary>
        protected System.Random Rand;

        public BiomeGenExtremeHills(IBlockDataFactory blockDataFactory, IBlockSet blockSet, IDecoratorFactory decoratorFactory, byte id, float baseHeight, float heightVariation, float rainfall) : 
            base(blockDataFactory, blockSet, decoratorFactory, id, baseHeight, heightVariation, rainfall)
        {
            Rand = new System.Random();
            Temperature = 0.2f;
            IsCanPrecipitate = true;
            this.BiomeDecorator.Decorations = new List<DecoratorsPerChunk>
            {
                new DecoratorsPerChunk(1, decoratorFactory.CreateDecorator(DecoratorType.HighTree)),
                new DecoratorsPerChunk(3, decoratorFactory.CreateDecorator(DecoratorType.StandardTree)),
                new DecoratorsPerChunk(3, decoratorFactory.CreateDecorator(DecoratorType.Grass)),
                new DecoratorsPerChunk(1, decoratorFactory.CreateDecorator(DecoratorType.Flower))
            };
        }

        public override void Decorate(IChunkContent chunkContent, int chunkMapX, int chunkMapZ,
            System.Random random)
        {
            // Base decoration runs first and draws from the same random, so moving it would shift
            // every vein position for a given seed.
            base.Decorate(chunkContent, chunkMapX, chunkMapZ, random);

            for (var i = 0; i < 7; ++i)
            {
                // Offsets are drawn in x, y, z order, with x and z in 0..15 and y only in 0..63.
                var xOffset = random.Next(16);
                var yOffset = random.Next(64);
                var zOffset = random.Next(16);

                _silverfishGenerator.Decorate(chunkContent.Blocks, chunkContent.HeightMap, chunkContent.Biomes, random, xOffset, yOffset, zOffset, BlockDataFactory);
            }
        }
    }
}
