/*
 * Places ores, sand, clay, lakes, liquids, per-biome features, sugar cane and pumpkins into one
 * chunk's block array, all driven by one System.Random. The public Decorate packs the chunk's
 * blocks, height map, biome map and chunk offsets into a DecoratorData and passes it to the
 * private Decorate. That method runs the ore passes first, then each surface and liquid pass in a
 * fixed order. Every pass draws from the same Random, so reordering passes or adding a draw
 * changes every later placement for the same random state.
 */
using Planet.Enums;
using Planet.Model.Map;
using Planet.Model.Map.Block;
using Planet.Service.Singleplayer.ChunkContent.Generator;
using UnityEngine;

using System;
using System.Collections.Generic;

namespace Planet.Service.Singleplayer.ChunkContent.Biome
{
    public class BiomeDecorator
    {
        readonly IDecorator _coalGen;
        
        readonly IDecorator _diamondGen;
        
        readonly IDecorator _dirtGen;
        
        readonly IDecorator _goldGen;
        
        readonly IDecorator _gravelGen;
        
        readonly IDecorator _ironGen;
        
        readonly IDecorator _lapisOreGen;
        
        readonly WorldGenLakes _lavaLakesGenerator = new WorldGenLakes(11);
        
        readonly WorldGenClay _clayGenerator = new WorldGenClay(4);
        
        readonly IDecorator _pumpkinDecorator;
        
        readonly IDecorator _redStoneGen;
        
        readonly WorldGenSand _sandGenerator = new WorldGenSand(12, 7);
        
        readonly IDecorator _sugarCaneGenerator;
        
        readonly WorldGenLakes _waterLakesGenerator = new WorldGenLakes(9);

        readonly IDecorator _waterLiquidGenerator;
        
        /// <summary>
        /// Biome this decorator serves; its BiomeId filters the Decorations placements and turns
        /// off water lakes when it equals 2.
        /// </summary>
        readonly IBiomeGenBase _biome;

        /// <summary>
        /// Extra decorators, each with a target Count per chunk; when null, that pass is skipped.
        /// </summary>
        public List<DecoratorsPerChunk> Decorations { get; set; }

        /// <summary>
        /// The ore, liquid and pumpkin generators are built here with fixed arguments; only sugar
        /// cane comes from the factory.
        /// </summary>
        public BiomeDecorator(IBiomeGenBase biomeGenBase, IDecoratorFactory decoratorFactory)
        {
            _dirtGen = new WorldGenMinable(3, 32, 0);

            _gravelGen = new WorldGenMinable(13, 32, 0);

            _redStoneGen = new WorldGenMinable(73, 8, 0);

            _coalGen = new WorldGenMinable(16, 16, 0);

            _ironGen = new WorldGenMinable(15, 8, 0);

            _goldGen = new WorldGenMinable(14, 8, 0);

            _diamondGen = new WorldGenMinable(56, 7, 0);

            _lapisOreGen = new WorldGenMinable(21, 7, 0);

            _waterLiquidGenerator = new WorldGenLiquids(8);

            _pumpkinDecorator = new WorldGenPumpkin();

            _sugarCaneGenerator = decoratorFactory.CreateDecorator(DecoratorType.SugarCane);

            this._biome = biomeGenBase;
        }

        public void Decorate(IChunkContent chunkContent, int chunkX, int chunkZ, System.Random random,
            IBlockDataFactory blockDataFactory)
        {
            DecoratorData decoratorData = new DecoratorData()
            {
                Biomes = chunkContent.Biomes,
                Blocks = chunkContent.Blocks,
                Heights = chunkContent.HeightMap,
                ChunkX = chunkX,
                ChunkZ = chunkZ,
                Random = random
            };
            Decorate(blockDataFactory, decoratorData);
        }

        /// <summary>
        /// Eight ore passes, each with its attempt count and an exclusive height cap, for example
        /// 20 coal attempts below 128 and a single diamond attempt below 16.
        /// </summary>
        protected void GenerateOres(IBlockDataFactory blockDataFactory, DecoratorData decoratorData)
        {
            GenStandardOre1(20, _dirtGen, 0, 256, blockDataFactory, decoratorData);

            GenStandardOre1(10, _gravelGen, 0, 256, blockDataFactory, decoratorData);

            GenStandardOre1(20, _coalGen, 0, 128, blockDataFactory, decoratorData);

            GenStandardOre1(20, _ironGen, 0, 64, blockDataFactory, decoratorData);

            GenStandardOre1(2, _goldGen, 0, 32, blockDataFactory, decoratorData);

            GenStandardOre1(8, _redStoneGen, 0, 16, blockDataFactory, decoratorData);

            GenStandardOre1(1, _diamondGen, 0, 16, blockDataFactory, decoratorData);

            GenStandardOre1(3, _lapisOreGen, 0, 32, blockDataFactory, decoratorData);
        }

        /// <summary>
        /// Each attempt picks a column 0..15, then a y from minHeight up to, but excluding, the
        /// lower of maxHeight and that column's height; with maxHeight 128, a column of height 70
        /// gives y 0..69. If that bound equals minHeight, Next returns minHeight; if it is lower,
        /// Next throws ArgumentOutOfRangeException. The chunk offsets are added to x and z before
        /// the call.
        /// </summary>
        protected void GenStandardOre1(int count, IDecorator worldGenerator, int minHeight,
            int maxHeight, IBlockDataFactory blockDataFactory, DecoratorData decoratorData)
        {
            for (int i = 0; i < count; ++i)
            {
                int blockX = decoratorData.Random.Next(16);
                int blockZ = decoratorData.Random.Next(16);
                int blockY = decoratorData.Random.Next(minHeight, MathU.Min(maxHeight, decoratorData.Heights[blockX][blockZ]));
                worldGenerator.Decorate(decoratorData.Blocks, decoratorData.Heights, decoratorData.Biomes, decoratorData.Random, blockX + decoratorData.ChunkX, blockY,
                    blockZ + decoratorData.ChunkZ, blockDataFactory);
            }
        }

        void Decorate(IBlockDataFactory blockDataFactory, DecoratorData decoratorData)
        {
            GenerateOres(blockDataFactory, decoratorData);

            System.Random random = decoratorData.Random;

            // Sand: x and z come from Next(14)+1, so 1..14, which leaves a one-block margin at the
            // chunk edges; height is 8..MaxBlockY-1.
            for (int i = 0; i < 3; ++i)
            {
                int blockX = random.Next(14) + 1;
                int blockZ = random.Next(14) + 1;
                int height = random.Next(Model.Map.Map.MaxBlockY - 8) + 8;
                _sandGenerator.Decorate(decoratorData.Blocks, decoratorData.Heights, decoratorData.Biomes, random, blockX, height, blockZ,
                    blockDataFactory);
            }

            for (int i = 0; i < 1; ++i)
            {
                int blockX = random.Next(14) + 1;
                int blockZ = random.Next(14) + 1;
                int height = random.Next(Model.Map.Map.MaxBlockY - 8) + 8;
                _clayGenerator.Decorate(decoratorData.Blocks, decoratorData.Heights, decoratorData.Biomes, random, blockX, height, blockZ,
                    blockDataFactory);
            }

            // Because && short-circuits, the 1-in-4 draw happens only when the biome id is not 2,
            // so that biome consumes no Random value here.
            if (_biome.BiomeId != 2 && random.Next(4) == 0)
            {
                int height = random.Next(Model.Map.Map.MaxBlockY - 2) + 1;
                _waterLakesGenerator.Decorate(decoratorData.Blocks, decoratorData.Heights, decoratorData.Biomes, random, 0, height, 0,
                    blockDataFactory);
            }

            if (random.Next(8) == 0)
            {
                int height = random.Next(Model.Map.Map.MaxBlockY - 2) + 1;
                // A height below 63 (127 / 2 in integer division) is needed before the extra
                // 1-in-10 roll is drawn, so lava lakes come from a 1-in-8 roll, a low height and a
                // 1-in-10 roll.
                if (height < 127 / 2 && random.Next(10) == 0)
                {
                    _lavaLakesGenerator.Decorate(decoratorData.Blocks, decoratorData.Heights, decoratorData.Biomes, random, 0, height, 0,
                        blockDataFactory);
                }
            }

            if (Decorations != null)
            {
                for (int i = 0; i < Decorations.Count; i++)
                {
                    DecoratorsPerChunk decoratorsPerChunk = Decorations[i];
                    // The count varies per chunk: minCount truncates 90% of Count, and maxCount is
                    // the ceiling of 110% plus one because Next's upper bound is exclusive; a
                    // Count of 0 gives Next(0, 1), so nothing is placed.
                    int minCount = (int)(decoratorsPerChunk.Count * 0.9f);
                    int maxCount = MathU.CeilToInt(decoratorsPerChunk.Count * 1.1f) + 1;
                    int newCount = random.Next(minCount, maxCount);
                    // Snow decorators run once at the chunk origin and ignore newCount, although
                    // newCount has already been drawn.
                    if (decoratorsPerChunk.Decorator.Type == DecoratorType.Snow)
                    {
                        decoratorsPerChunk.Decorator.Decorate(decoratorData.Blocks, decoratorData.Heights, decoratorData.Biomes, random, 0,
                            0, 0, blockDataFactory);
                    }
                    else
                    {
                        for (int j = 0; j < newCount; j++)
                        {
                            int blockX = random.Next(16);
                            int blockZ = random.Next(16);
                            // Only columns whose biome byte matches this biome receive the
                            // feature, placed at that column's height; in a chunk shared by
                            // several biomes, fewer than newCount placements land.
                            if (decoratorData.Biomes[blockX][blockZ] == _biome.BiomeId)
                            {
                                decoratorsPerChunk.Decorator.Decorate(decoratorData.Blocks, decoratorData.Heights, decoratorData.Biomes, random, blockX, decoratorData.Heights[blockX][blockZ],
                                    blockZ, blockDataFactory);
                            }
                        }
                    }
                }
            }

            for (int i = 0; i < 50; ++i)
            {
                int blockX = random.Next(14) + 1;
                int blockZ = random.Next(14) + 1;
                int height = random.Next(Model.Map.Map.MaxBlockY - 8) + 8;
                // Starts at -1 so that the log shows -1 when Next(height) itself throws.
                int y = -1;
                try
                {
                    y = random.Next(height);
                    _waterLiquidGenerator.Decorate(decoratorData.Blocks, decoratorData.Heights, decoratorData.Biomes, random, blockX, y, blockZ,
                        blockDataFactory);
                }
                catch (Exception e)
                {
                    Planet.Tools.SLogger.LogException(e, false);
                    Planet.Tools.SLogger.LogForcibly($"x:{blockX}; y:{y}; z:{blockZ}");
                    throw;
                }
            }
            
            for (int i = 0; i < 20; ++i)
            {
                int blockX = random.Next(14) + 1;
                int blockZ = random.Next(14) + 1;
                // Nested Next calls skew heights downward: the inner value is 8..MaxBlockY-9, the
                // middle value is 8 up to that plus 7, and the outer Next picks below that.
                int height = random.Next(random.Next(random.Next(Model.Map.Map.MaxBlockY - 16) + 8) + 8);
                _waterLiquidGenerator.Decorate(decoratorData.Blocks, decoratorData.Heights, decoratorData.Biomes, random, blockX, height, blockZ,
                    blockDataFactory);
            }

            for (int i = 0; i < 10; ++i)
            {
                int blockX = random.Next(14) + 1;
                int blockZ = random.Next(14) + 1;
                int blockY = decoratorData.Heights[blockX][blockZ] - 1;
                _sugarCaneGenerator.Decorate(decoratorData.Blocks, decoratorData.Heights, decoratorData.Biomes, random, blockX, blockY, blockZ,
                    blockDataFactory);
            }

            // A 1-in-32 chance per chunk for pumpkins, always at column (0, 0) and its surface
            // height.
            if (random.Next(32) == 0)
            {
                _pumpkinDecorator.Decorate(decoratorData.Blocks, decoratorData.Heights, decoratorData.Biomes, random, 0, decoratorData.Heights[0][0],
                    0, blockDataFactory);
            }
        }
        
        /// <summary>
        /// Bundle of arrays, offsets and Random for one call. It is a struct, but arrays are
        /// references, so decorators that write into Blocks change the array taken from
        /// chunkContent.Blocks.
        /// </summary>
        protected struct DecoratorData
        {
            public BlockData[] Blocks;
            public short[][] Heights;
            public byte[][] Biomes;
            public int ChunkX;
            public int ChunkZ;
            public System.Random Random;
        }
    }
}
