using System.Collections.Generic;
using Planet.Enums;
using Planet.Model.Map;
using Planet.Model.Map.Block;
using Planet.Model.Singleplayer;
using Planet.Service.Singleplayer.ChunkContent.Generator;

namespace Planet.Service.Singleplayer.ChunkContent.Biome
{
    /// <summary>
    /// Badlands of red sand over orange clay, with hills of hardened clay striped in coloured
    /// bands. The bryce form raises clay pillars; the forest form grows grass and oaks on its
    /// high plateaus.
    /// </summary>
    public class BiomeGenMesa : BiomeGenBase
    {
        private const byte BedrockId = 7;
        private const byte GrassId = 2;
        private const byte DirtId = 3;
        private const byte RedSandId = 12;
        private const byte StainedClayId = 159;
        private const byte HardenedClayId = 172;
        private const byte StoneId = 1;
        private const byte OrangeMetadata = 1;
        /// <summary>
        /// Band entry that stands for plain hardened clay.
        /// </summary>
        private const byte NoColour = 255;

        /// <summary>
        /// Built once from a fixed seed and shared by every Mesa biome, so the bands are the same
        /// in every world, whatever its seed.
        /// </summary>
        private static readonly byte[] ClayBands = CreateClayBands();

        private readonly bool _hasForest;
        private readonly bool _isBryce;

        public BiomeGenMesa(IBlockDataFactory blockDataFactory, IBlockSet blockSet, IDecoratorFactory decoratorFactory, byte id, float baseHeight, float heightVariation, float rainfall, bool isBryce, bool hasForest) :
            base(blockDataFactory, blockSet, decoratorFactory, id, baseHeight, heightVariation, rainfall)
        {
            _isBryce = isBryce;
            _hasForest = hasForest;
            // A mesa never precipitates and has its creature list emptied.
            Temperature = 2f;
            IsCanPrecipitate = false;
            // Same id and metadata as the sand GenTerrainBlocks lays, so both paths give the same
            // red sand.
            TopBlock = new ItemKey(RedSandId, 1);
            FillerBlock = new ItemKey(StainedClayId, OrangeMetadata);
            SpawnableCreatureList.Clear();

            var decorations = new List<DecoratorsPerChunk>
            {
                new DecoratorsPerChunk(20, decoratorFactory.CreateDecorator(DecoratorType.DeadBush)),
                new DecoratorsPerChunk(3, decoratorFactory.CreateDecorator(DecoratorType.SugarCane)),
                new DecoratorsPerChunk(5, decoratorFactory.CreateDecorator(DecoratorType.Cactus))
            };

            // The forest form only adds oaks. Its grass comes from GenTerrainBlocks.
            if (hasForest)
            {
                decorations.Add(new DecoratorsPerChunk(5, decoratorFactory.CreateDecorator(DecoratorType.StandardTree)));
            }

            this.BiomeDecorator.Decorations = decorations;
        }

        public override void GenTerrainBlocks(System.Random random, IChunkContent chunkContent, int x, int z, float noiseValue, int seaLevel)
        {
            var blocks = chunkContent.Blocks;
            var worldHeight = blocks.Length / 256;
            var column = (z & 15) + ((x & 15) << Chunk.SIZE_YZ_BITS);
            // About 3 layers at noise 0 and 4 at noise 3; the random part adds less than a
            // quarter, so it only tips values near a whole number.
            var thickness = (int)(noiseValue / 3.0f + 3.0f + random.NextDouble() * 0.25);
            // The band pattern is shifted by the noise so the stripes undulate across the hills.
            var bandOffset = (int)System.Math.Round(noiseValue * 2.0f);

            // Pillars rise only where the noise exceeds 1. They are stone at this point, so the
            // loop below lays bands on them like any other hill.
            if (_isBryce && noiseValue > 1.0f)
            {
                RaisePillar(blocks, column, worldHeight, seaLevel, noiseValue);
            }

            var depth = -1;
            var isSand = false;
            var isForest = false;

            // Goes from the top down. depth counts the layers still to lay under the surface of
            // the current run of stone.
            for (var y = worldHeight - 1; y >= 0; --y)
            {
                var index = column + (y << 4);

                // One draw per level, at every level, so each column uses up worldHeight numbers
                // of the shared stream. Level 0 always turns to bedrock; levels 1 to 4 only by
                // chance.
                if (y <= random.Next(5))
                {
                    blocks[index] = BlockDataFactory.CreateBlockData(BedrockId, 0, 31);
                    continue;
                }

                var id = blocks[index].Id;
                if (id == 0)
                {
                    // Air ends the run, so a surface under an overhang or a cave gets its own top
                    // layer.
                    depth = -1;
                    continue;
                }

                // Water and bedrock stay as they are. They neither start nor end a run.
                if (id != StoneId)
                {
                    continue;
                }

                if (depth == -1)
                {
                    depth = thickness;
                    isSand = false;
                    isForest = false;

                    // The surface rules are tried in this order: under water, forest plateau,
                    // banded hill, sand beach.
                    if (y < seaLevel - 1)
                    {
                        blocks[index] = BlockDataFactory.CreateBlockData(StainedClayId, OrangeMetadata, 31);
                    }
                    else if (_hasForest && y > 86 + thickness * 2)
                    {
                        isForest = true;
                        blocks[index] = BlockDataFactory.CreateBlockData(GrassId, 0, 31);
                    }
                    else if (y > seaLevel + 3 + thickness)
                    {
                        blocks[index] = Band(y + bandOffset);
                    }
                    else
                    {
                        isSand = true;
                        blocks[index] = BlockDataFactory.CreateBlockData(RedSandId, 1, 31);
                    }
                }
                else if (depth > 0)
                {
                    --depth;

                    if (isForest)
                    {
                        blocks[index] = BlockDataFactory.CreateBlockData(DirtId, 0, 31);
                    }
                    else if (isSand)
                    {
                        blocks[index] = BlockDataFactory.CreateBlockData(StainedClayId, OrangeMetadata, 31);
                    }
                    else
                    {
                        blocks[index] = Band(y + bandOffset);
                    }
                }
            }
        }

        /// <summary>
        /// Sixty-four layers of hardened clay, about half of them coloured.
        /// </summary>
        private static byte[] CreateClayBands()
        {
            var colours = new byte[] {1, 1, 4, 12, 14, 0, 8};
            // A fixed seed makes the bands constant. Changing it, the colour list or the 14
            // changes every mesa.
            var random = new System.Random(0);
            var bands = new byte[64];

            for (var i = 0; i < bands.Length; ++i)
            {
                // 7 of the 14 rolls pick a colour, so about half the bands are coloured. Colour 1
                // appears twice, so it is twice as likely as the others.
                var roll = random.Next(14);
                bands[i] = roll < colours.Length ? colours[roll] : NoColour;
            }

            return bands;
        }

        private BlockData Band(int y)
        {
            // The & keeps the index in 0..63 even for negative values, so y plus a negative
            // bandOffset stays in range. The stripes repeat every 64 blocks.
            var colour = ClayBands[y & 63];
            return colour == NoColour
                ? BlockDataFactory.CreateBlockData(HardenedClayId, 0, 31)
                : BlockDataFactory.CreateBlockData(StainedClayId, colour, 31);
        }

        /// <summary>
        /// Stacks stone on the column up to a height that grows with the noise; the layering pass
        /// then turns it into banded clay.
        /// </summary>
        private void RaisePillar(BlockData[] blocks, int column, int worldHeight, int seaLevel, float noiseValue)
        {
            // Example: noise 2 gives a top 26 above sea level. It is capped two below the world
            // top.
            var top = System.Math.Min(worldHeight - 2, seaLevel + 14 + (int)((noiseValue - 1.0f) * 12.0f));
            var y = worldHeight - 1;

            // Finds the highest non-air block; water counts as solid here.
            while (y > 0 && blocks[column + (y << 4)].Id == 0)
            {
                --y;
            }

            // Ocean columns end at the water surface, just below sea level, so they get no pillar.
            if (y < seaLevel)
            {
                return;
            }

            // Stone goes from just above the ground up to top. If the ground is already at or
            // above top, nothing is added.
            for (++y; y <= top; ++y)
            {
                blocks[column + (y << 4)] = BlockDataFactory.CreateBlockData(StoneId, 0, 31);
            }
        }
    }
}
