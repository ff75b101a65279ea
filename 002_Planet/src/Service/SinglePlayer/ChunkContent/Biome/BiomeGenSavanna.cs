using System.Collections.Generic;
using Planet.Enums;
using Planet.Model.Map.Block;
using Planet.Model.Singleplayer;
using Planet.Service.Singleplayer.ChunkContent.Generator;
using Planet.Tools.Map;

namespace Planet.Service.Singleplayer.ChunkContent.Biome
{
    /// <summary>
    /// Dry grassland with scattered acacias and much tall grass; it never rains here. It spawns the
    /// common creatures only: no mob generator is bound for horses.
    /// </summary>
    public class BiomeGenSavanna : BiomeGenBase
    {
        public BiomeGenSavanna(IBlockDataFactory blockDataFactory, IBlockSet blockSet, IDecoratorFactory decoratorFactory, byte id, float baseHeight, float heightVariation, float rainfall) :
            base(blockDataFactory, blockSet, decoratorFactory, id, baseHeight, heightVariation, rainfall)
        {
            Temperature = 1.2f;
            IsCanPrecipitate = false;
            this.BiomeDecorator.Decorations = new List<DecoratorsPerChunk>
            {
                new DecoratorsPerChunk(1, decoratorFactory.CreateDecorator(DecoratorType.SavannaTree)),
                new DecoratorsPerChunk(20, decoratorFactory.CreateDecorator(DecoratorType.Grass)),
                new DecoratorsPerChunk(4, decoratorFactory.CreateDecorator(DecoratorType.Flower)),
                new DecoratorsPerChunk(7, decoratorFactory.CreateDecorator(DecoratorType.DoublePlants))
            };
        }

        /// <summary>
        /// Oak wood and leaves; the log block knows no acacia wood, the savanna tree shape makes
        /// the difference.
        /// </summary>
        public override TreeData PickRandomTree(System.Random rand, Vector3i position)
        {
            return new TreeData(17, 0, 18, 0);
        }
    }
}
