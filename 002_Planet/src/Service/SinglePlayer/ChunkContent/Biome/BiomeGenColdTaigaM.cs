/*
 * Cold taiga variant that differs only in its trees: the list built by BiomeGenColdTaiga is
 * replaced by an identical one with MegaPineTree in place of StandardTree. Temperature and top
 * block come from the parent constructor.
 */
using System.Collections.Generic;
using Planet.Enums;
using Planet.Model.Map.Block;
using Planet.Model.Singleplayer;
using Planet.Service.Singleplayer.ChunkContent.Generator;

namespace Planet.Service.Singleplayer.ChunkContent.Biome
{
    public class BiomeGenColdTaigaM : BiomeGenColdTaiga
    {
        public BiomeGenColdTaigaM(IBlockDataFactory blockDataFactory, IBlockSet blockSet, IDecoratorFactory decoratorFactory, byte id, float baseHeight, float heightVariation, float rainfall) : 
            base(blockDataFactory, blockSet, decoratorFactory, id, baseHeight, heightVariation, rainfall)
        {
            // The whole list is reassigned, so the snow, grass, mushroom and double plant entries
            // are repeated from the parent.
            this.BiomeDecorator.Decorations = new List<DecoratorsPerChunk>
            {
                new DecoratorsPerChunk(1, decoratorFactory.CreateDecorator(DecoratorType.Snow)),
                new DecoratorsPerChunk(10, decoratorFactory.CreateDecorator(DecoratorType.MegaPineTree)),
                new DecoratorsPerChunk(1, decoratorFactory.CreateDecorator(DecoratorType.Grass)),
                new DecoratorsPerChunk(1, decoratorFactory.CreateDecorator(DecoratorType.Mushroom)),
                new DecoratorsPerChunk(7, decoratorFactory.CreateDecorator(DecoratorType.DoublePlants))
            };
        }
    }
}
