using System.Collections.Generic;
using Planet.Enums;
using Planet.Model.Map.Block;
using Planet.Model.Singleplayer;
using Planet.Service.Singleplayer.ChunkContent.Generator;

namespace Planet.Service.Singleplayer.ChunkContent.Biome
{
    /// <summary>
    /// Open grassland with flowers, tall grass and rare trees. It spawns the common creatures only:
    /// no mob generator is bound for horses.
    /// </summary>
    public class BiomeGenPlains : BiomeGenBase
    {
        /// <summary>
        /// Has no mob generator of its own, so only the common creatures spawn here.
        /// </summary>
        public BiomeGenPlains(IBlockDataFactory blockDataFactory, IBlockSet blockSet, IDecoratorFactory decoratorFactory, byte id, float baseHeight, float heightVariation, float rainfall) :
            base(blockDataFactory, blockSet, decoratorFactory, id, baseHeight, heightVariation, rainfall)
        {
            // Mild and wet: rain can fall here.
            Temperature = 0.8f;
            IsCanPrecipitate = true;
            this.BiomeDecorator.Decorations = new List<DecoratorsPerChunk>
            {
                new DecoratorsPerChunk(0, decoratorFactory.CreateDecorator(DecoratorType.StandardTree)),
                new DecoratorsPerChunk(10, decoratorFactory.CreateDecorator(DecoratorType.Grass)),
                new DecoratorsPerChunk(4, decoratorFactory.CreateDecorator(DecoratorType.Flower)),
                new DecoratorsPerChunk(2, decoratorFactory.CreateDecorator(DecoratorType.DoublePlants))
            };
        }
    }
}
