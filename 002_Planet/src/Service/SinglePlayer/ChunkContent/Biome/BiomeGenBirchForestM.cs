/*
 * Birch forest variant that keeps its parent's Temperature and tree choice but replaces the
 * decorator list once more after the parent constructor has built it. MegaBirch with 6 takes the
 * place of Birch with 15, and the other four entries match the parent's.
 */
using System.Collections.Generic;
using Planet.Enums;
using Planet.Model.Map.Block;
using Planet.Model.Singleplayer;
using Planet.Service.Singleplayer.ChunkContent.Generator;

namespace Planet.Service.Singleplayer.ChunkContent.Biome
{
    public class BiomeGenBirchForestM : BiomeGenBirchForest
    {
        public BiomeGenBirchForestM(IBlockDataFactory blockDataFactory, IBlockSet blockSet, IDecoratorFactory decoratorFactory, byte id, float baseHeight, float heightVariation, float rainfall) : 
            base(blockDataFactory, blockSet, decoratorFactory, id, baseHeight, heightVariation, rainfall)
        {
            // Assigning a new list discards the one built by BiomeGenBirchForest, so every entry
            // must be repeated here.
            this.BiomeDecorator.Decorations = new List<DecoratorsPerChunk>
            {
                new DecoratorsPerChunk(0, decoratorFactory.CreateDecorator(DecoratorType.HugeMushroom)),
                new DecoratorsPerChunk(6, decoratorFactory.CreateDecorator(DecoratorType.MegaBirch)),
                new DecoratorsPerChunk(38, decoratorFactory.CreateDecorator(DecoratorType.Grass)),
                new DecoratorsPerChunk(1, decoratorFactory.CreateDecorator(DecoratorType.Flower)),
                new DecoratorsPerChunk(5, decoratorFactory.CreateDecorator(DecoratorType.DoublePlants))
            };
        }
    }
}
