/*
 * Birch forest built on BiomeGenForest. The parent constructor runs first, then this one sets
 * Temperature 0.6 and assigns a new decorator list, so nothing the parent put in Decorations
 * survives. Birch trees take the place of standard ones in that list, and tree choice is
 * overridden to match.
 */
using System.Collections.Generic;
using Planet.Enums;
using Planet.Model.Map.Block;
using Planet.Model.Singleplayer;
using Planet.Service.Singleplayer.ChunkContent.Generator;
using Planet.Tools.Map;

namespace Planet.Service.Singleplayer.ChunkContent.Biome
{
    public class BiomeGenBirchForest : BiomeGenForest
    {
        public BiomeGenBirchForest(IBlockDataFactory blockDataFactory,  IBlockSet blockSet, IDecoratorFactory decoratorFactory, byte id, float baseHeight, float heightVariation, float rainfall) : 
            base(blockDataFactory, blockSet, decoratorFactory, id, baseHeight, heightVariation, rainfall)
        {
            Temperature = 0.6f;
            this.BiomeDecorator.Decorations = new List<DecoratorsPerChunk>
            {
                new DecoratorsPerChunk(0, decoratorFactory.CreateDecorator(DecoratorType.HugeMushroom)),
                new DecoratorsPerChunk(15, decoratorFactory.CreateDecorator(DecoratorType.Birch)),
                new DecoratorsPerChunk(38, decoratorFactory.CreateDecorator(DecoratorType.Grass)),
                new DecoratorsPerChunk(1, decoratorFactory.CreateDecorator(DecoratorType.Flower)),
                new DecoratorsPerChunk(5, decoratorFactory.CreateDecorator(DecoratorType.DoublePlants))
            };
        }

        /// <summary>
        /// Same wood and leaves ids as the base, with 2 instead of 0 as each second value, for
        /// every position and random state.
        /// </summary>
        public override TreeData PickRandomTree(System.Random rand, Vector3i position)
        {
            return new TreeData((int)BlockType.Wood, 2, (int)BlockType.Leaves, 2);
        }
    }
}
