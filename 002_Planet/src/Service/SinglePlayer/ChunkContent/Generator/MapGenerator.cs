using System;
using System.Collections.Generic;
using Planet.Controller;
using Planet.Enums;
using Planet.Enums.Thread;
using Planet.Model.Map;
using Planet.Model.Map.Block;
using Planet.Model.Singleplayer.Map;
using Planet.Scripts.Enums;
using Planet.Service.Singleplayer.ChunkContent.Biome;
using Planet.Service.Singleplayer.ChunkContent.Layer;
using Planet.Tools;
using Planet.Tools.Map;
using UnityEngine;
using Zenjector.Interface;
using IChunkContentFactory = Planet.Service.ChunkContent.IChunkContentFactory;

namespace Planet.Service.Singleplayer.ChunkContent.Generator
{
    /// <summary>
    /// Generates the chunks of a single-player world from its seed. The biome layers give each
    /// column its biome; a density field sampled every 4 x 8 x 4 blocks and blended from the
    /// biomes' heights shapes stone, with water up to sea level; each biome then lays its surface
    /// blocks, ravines are carved and every biome decorates its own columns. Chunks are generated
    /// one after another on a worker thread and handed back on the main thread.
    /// </summary>
    public class MapGenerator : IMapGenerator
    {
        private const byte AirId = 0;
        private const byte StoneId = 1;
        private const byte StillWaterId = 9;
        private const byte BedrockId = 7;
        private const byte DirtId = 3;
        private const byte GrassId = 2;
        /// <summary>
        /// Density samples per column: one every 8 blocks over 256 blocks, both ends included.
        /// </summary>
        private const int NoiseHeight = 33;
        /// <summary>
        /// Blocks around the world origin searched for a spawn biome.
        /// </summary>
        private const int SpawnSearchRange = 256;

        private readonly IBiomeLibrary _biomeLibrary;
        private readonly IBlockDataFactory _blockDataFactory;
        private readonly IChunkContentFactory _chunkContentFactory;
        private readonly IChunkProviderSettings _chunkProviderSettings;
        private readonly IMapSeedHolder _mapSeedHolder;
        private readonly IThreadController _threadController;
        private readonly object _lock = new object();
        /// <summary>
        /// Blend weights for the 5 x 5 biome neighbourhood, filled once in the constructor.
        /// </summary>
        private readonly float[] _parabolicField = new float[25];

        /// <summary>
        /// These buffers are shared and reused from chunk to chunk. That is why chunk generation
        /// holds _lock.
        /// </summary>
        private float[] _biomeDepthNoise;
        private float[] _densities;
        private GenLayer[] _genLayers;
        private GeneratorType _generatorType;
        private bool _isReleased;
        private float[] _mainNoise;
        private float[] _maxLimitNoise;
        private float[] _minLimitNoise;
        private NoiseGeneratorOctaves _depthNoiseGen;
        private NoiseGeneratorOctaves _mainNoiseGen;
        private NoiseGeneratorOctaves _maxLimitNoiseGen;
        private NoiseGeneratorOctaves _minLimitNoiseGen;
        private MapGenRavine _ravineGenerator;
        private int _seed;
        private float[] _surfaceNoise;
        private NoiseGeneratorPerlin _surfaceNoiseGen;
        private int _worldHeight;

        public MapGenerator(IBiomeLibrary biomeLibrary, IChunkProviderSettings chunkProviderSettings,
            IMapSeedHolder mapSeedHolder, IBlockDataFactory blockDataFactory,
            IChunkContentFactory chunkContentFactory, IThreadController threadController)
        {
            _biomeLibrary = biomeLibrary;
            _chunkProviderSettings = chunkProviderSettings;
            _mapSeedHolder = mapSeedHolder;
            _blockDataFactory = blockDataFactory;
            _chunkContentFactory = chunkContentFactory;
            _threadController = threadController;

            // Weights for blending the heights of the 5 x 5 biomes around a sample; the nearest
            // count most.
            for (var j = -2; j <= 2; ++j)
            {
                for (var k = -2; k <= 2; ++k)
                {
                    // Example: the centre weighs 10/sqrt(0.2), about 22.4; a corner at (2, 2)
                    // weighs 10/sqrt(8.2), about 3.5.
                    _parabolicField[j + 2 + (k + 2) * 5] = 10f / Mathf.Sqrt(j * j + k * k + 0.2f);
                }
            }
        }

        public void Initialize(int worldHeight, GeneratorType type = GeneratorType.CavesAndWood)
        {
            lock (_lock)
            {
                // Resetting _isReleased lets a released generator be initialized again.
                _worldHeight = worldHeight;
                _generatorType = type;
                _seed = _mapSeedHolder.Seed;
                _isReleased = false;
                _genLayers = GenLayer.InitAllBiomeGenerators(_seed, _biomeLibrary, _chunkProviderSettings);

                // The noise generators take their permutations from one stream in a fixed order, so
                // a seed always gives the same terrain.
                var random = new System.Random(_seed);
                _minLimitNoiseGen = new NoiseGeneratorOctaves(random, 16);
                _maxLimitNoiseGen = new NoiseGeneratorOctaves(random, 16);
                _mainNoiseGen = new NoiseGeneratorOctaves(random, 8);
                _surfaceNoiseGen = new NoiseGeneratorPerlin(random, 4);
                _depthNoiseGen = new NoiseGeneratorOctaves(random, 16);
                _ravineGenerator = new MapGenRavine(_blockDataFactory, _biomeLibrary, worldHeight);
            }
        }

        public Vector3 CreateSpawnPosition()
        {
            lock (_lock)
            {
                var random = new System.Random(_seed);
                // The first layer works on 4-block cells, so the search runs over cells -64..64,
                // 129 per side, which covers ±256 blocks.
                var fromX = -SpawnSearchRange >> 2;
                var fromZ = -SpawnSearchRange >> 2;
                var width = (SpawnSearchRange >> 2) - fromX + 1;
                var depth = (SpawnSearchRange >> 2) - fromZ + 1;
                var biomes = _genLayers[0].GetInts(fromX, fromZ, width, depth);
                var x = 0;
                var z = 0;
                var found = 0;

                // Any cell of a spawn biome may win, each with an equal chance.
                for (var i = 0; i < width * depth; ++i)
                {
                    // The k-th matching cell replaces the choice with chance 1/k, so every match
                    // ends up equally likely.
                    if (_biomeLibrary.BiomesToSpawn.Contains(biomes[i]) && random.Next(found + 1) == 0)
                    {
                        // Cell back to block coordinates. With no match, the spawn stays at the
                        // origin.
                        x = (fromX + i % width) << 2;
                        z = (fromZ + i / width) << 2;
                        ++found;
                    }
                }

                var chunkPosition = Chunk.ToChunkPosition(x, z);
                var content = _chunkContentFactory.Create();
                try
                {
                    // Only terrain and surface blocks are built here, with no ravines or
                    // decorations, so the height is that of the bare ground.
                    GenerateTerrain(chunkPosition, content);
                    CalculateHeights(content);
                    var local = Chunk.ToLocalPosition(x, 0, z);
                    // Never below sea level + 1, so a spawn over water ends up at the surface.
                    var height = Math.Max(content.HeightMap[local.X][local.Z], _chunkProviderSettings.SeaLevel + 1);
                    return new Vector3(x + 0.5f, height, z + 0.5f);
                }
                finally
                {
                    // The temporary chunk is disposed even when generation throws.
                    content.Dispose();
                }
            }
        }

        public IndexedDictionary<Vector2i, IChunkContent> GetChunks(List<Vector2i> newCoords, Action<Vector2i, IChunkContent> onChunkDataReady)
        {
            // A copy, so the caller may change newCoords after the call without affecting the
            // worker.
            var coords = new List<Vector2i>(newCoords);

            _threadController.AddTask(() =>
            {
                foreach (var position in coords)
                {
                    IChunkContent content;
                    // One chunk at a time under the lock. Release cannot clear the layers in the
                    // middle of a chunk.
                    lock (_lock)
                    {
                        if (_isReleased)
                        {
                            // After a release, the remaining positions are dropped.
                            return;
                        }

                        content = GenerateChunk(position);
                    }

                    // A copy for the closure, so each callback gets its own position.
                    var chunkPosition = position;
                    _threadController.AddTaskToMainThread(() =>
                    {
                        // Checked again on the main thread: the release may have come after this
                        // chunk was queued, in which case the callback is skipped.
                        if (!_isReleased)
                        {
                            onChunkDataReady(chunkPosition, content);
                        }
                    }, false, TaskType.ChunkData);
                }
            }, Priority.High, TaskType.ChunkData);

            // The generated chunks arrive through onChunkDataReady; none is ready yet.
            return new IndexedDictionary<Vector2i, IChunkContent>();
        }

        /// <summary>
        /// Creatures stand on the surface; with ignoreCave false a random level under the surface
        /// is tried instead, so monsters can appear in caves. The feet need solid ground below and
        /// height free cells of air.
        /// </summary>
        public int? GetSpawnHeight(IChunk chunk, System.Random rnd, int x, int z, bool ignoreCave = false, int height = 2)
        {
            // With no chunk loaded there is no height to give.
            if (chunk == null)
            {
                return null;
            }

            int surface = chunk.HeightMap[x][z];
            // With ignoreCave false, y is drawn from 1..surface; a surface of 0 still gives 1.
            var y = ignoreCave ? surface : rnd.Next(1, Math.Max(2, surface + 1));

            // Rejects a position whose free cells would reach past the chunk top.
            if (y < 1 || y + height > Chunk.SIZE_Y)
            {
                return null;
            }

            var ground = chunk.GetBlockData(x, y - 1, z);
            // The ground must be opaque, not fluid and not a stub.
            if (!ground.IsOpaque || ground.IsFluid || ground.IsStub)
            {
                return null;
            }

            for (var i = 0; i < height; ++i)
            {
                if (!chunk.GetBlockData(x, y + i, z).IsEmpty)
                {
                    return null;
                }
            }

            return y;
        }

        public IList<IReleasable> Release()
        {
            lock (_lock)
            {
                _isReleased = true;
                _genLayers = null;
                _ravineGenerator = null;
            }

            // Releasing hands nothing back.
            return null;
        }

        private void CalculateHeights(IChunkContent content)
        {
            var blocks = content.Blocks;
            var worldHeight = blocks.Length / 256;

            for (var x = 0; x < 16; ++x)
            {
                for (var z = 0; z < 16; ++z)
                {
                    // Stops at 0 without testing it, so an empty column gets height 1.
                    var y = worldHeight - 1;
                    while (y > 0 && blocks[z + (y << 4) + (x << Chunk.SIZE_YZ_BITS)].IsEmpty)
                    {
                        --y;
                    }

                    // One above the highest filled block: ground at 63 gives 64, the first free
                    // cell.
                    content.HeightMap[x][z] = (short)(y + 1);
                }
            }
        }

        private void Decorate(Vector2i position, IChunkContent content)
        {
            // One stream per chunk, from the world seed and the chunk position.
            var random = new System.Random(_seed);
            // The same two odd factors for every chunk, since the stream always starts from the
            // seed.
            var xFactor = random.Next() | 1;
            var zFactor = random.Next() | 1;
            // A biome covering many columns is decorated only once per chunk.
            var decorated = new HashSet<int>();

            for (var x = 0; x < 16; ++x)
            {
                for (var z = 0; z < 16; ++z)
                {
                    int biomeId = content.Biomes[x][z];
                    if (!decorated.Add(biomeId))
                    {
                        continue;
                    }

                    // Each biome plants only its own columns; see BiomeDecorator.
                    var biomeRandom = new System.Random(unchecked(position.X * xFactor + position.Z * zFactor ^ _seed ^ biomeId));
                    GetBiome(biomeId).Decorate(content, position.X << 4, position.Z << 4, biomeRandom);
                }
            }
        }

        private IChunkContent GenerateChunk(Vector2i position)
        {
            var content = _chunkContentFactory.Create();
            // The neighbour-dependent data is left for the caller to calculate.
            content.AroundDependDataCalculated = false;

            if (_generatorType == GeneratorType.Flat)
            {
                GenerateFlat(content);
            }
            else
            {
                GenerateTerrain(position, content);

                // Ravines are carved only into the concrete ChunkContent. Other implementations
                // skip them.
                var chunkContent = content as Planet.Model.Map.ChunkContent;
                if (chunkContent != null)
                {
                    _ravineGenerator.Generate(_seed, position.X, position.Z, chunkContent);
                }

                // The decorators read these heights to find the surface, so they must be current
                // before decoration.
                CalculateHeights(content);
                Decorate(position, content);
            }

            // Recomputed because decorations raise the surface, and the flat path has no heights
            // yet.
            CalculateHeights(content);
            // Temperature and precipitation are taken from the biome of the centre column.
            var centerBiome = GetBiome(content.Biomes[8][8]);
            content.Temperature = centerBiome.Temperature;
            content.CanPrecipitate = centerBiome.IsCanPrecipitate;
            return content;
        }

        /// <summary>
        /// Bedrock, two layers of dirt and grass on top, all plains.
        /// </summary>
        private void GenerateFlat(IChunkContent content)
        {
            var blocks = content.Blocks;
            var worldHeight = blocks.Length / 256;

            for (var x = 0; x < 16; ++x)
            {
                for (var z = 0; z < 16; ++z)
                {
                    // Flat worlds bypass the biome layers, so every column is set to plains;
                    // GenerateChunk still reads the centre biome.
                    content.Biomes[x][z] = (byte)BiomeType.Plains;

                    for (var y = 0; y < worldHeight; ++y)
                    {
                        // Levels 0 to 3 are filled, so the surface height is 4.
                        byte id = y == 0 ? BedrockId : y < 3 ? DirtId : y == 3 ? GrassId : AirId;
                        blocks[z + (y << 4) + (x << Chunk.SIZE_YZ_BITS)] = _blockDataFactory.CreateBlockData(id, 0, 31);
                    }
                }
            }
        }

        /// <summary>
        /// Samples the density field on a 5 x 33 x 5 grid over the chunk: blended biome height and
        /// variation set where the ground lies, three octave noises roughen it, and the top layers
        /// are pulled down so the terrain ends below the world top.
        /// </summary>
        private void GenerateDensities(int noiseX, int noiseZ, int[] biomes)
        {
            // All samples lie 4 blocks apart in x and z and 8 blocks apart in height, hence the 5
            // x 5 and 5 x 33 grids over the chunk.
            _biomeDepthNoise = _depthNoiseGen.GenerateNoiseOctaves(_biomeDepthNoise, noiseX, noiseZ, 5, 5, 200f, 200f, 0.5f);
            _mainNoise = _mainNoiseGen.GenerateNoiseOctaves(_mainNoise, noiseX, 0, noiseZ, 5, NoiseHeight, 5, 684.412f / 80f, 684.412f / 160f, 684.412f / 80f);
            _minLimitNoise = _minLimitNoiseGen.GenerateNoiseOctaves(_minLimitNoise, noiseX, 0, noiseZ, 5, NoiseHeight, 5, 684.412f, 684.412f, 684.412f);
            _maxLimitNoise = _maxLimitNoiseGen.GenerateNoiseOctaves(_maxLimitNoise, noiseX, 0, noiseZ, 5, NoiseHeight, 5, 684.412f, 684.412f, 684.412f);

            if (_densities == null)
            {
                // Allocated once and overwritten on every call.
                _densities = new float[5 * NoiseHeight * 5];
            }

            var index = 0;
            var depthIndex = 0;

            for (var x = 0; x < 5; ++x)
            {
                for (var z = 0; z < 5; ++z)
                {
                    // biomes is the 10 x 10 window with a margin of 2, so sample (x, z) sits at (x
                    // + 2, z + 2).
                    var centerBiome = GetBiome(biomes[x + 2 + (z + 2) * 10]);
                    var variationSum = 0f;
                    var heightSum = 0f;
                    var weightSum = 0f;

                    for (var j = -2; j <= 2; ++j)
                    {
                        for (var k = -2; k <= 2; ++k)
                        {
                            var biome = GetBiome(biomes[x + j + 2 + (z + k + 2) * 10]);
                            var baseHeight = biome.GetBaseHeight();
                            // Lower biomes weigh more. A base height of -2 would divide by zero.
                            var weight = _parabolicField[j + 2 + (k + 2) * 5] / (baseHeight + 2f);

                            // A higher neighbour counts half, so hills do not spill into plains.
                            if (baseHeight > centerBiome.GetBaseHeight())
                            {
                                weight /= 2f;
                            }

                            variationSum += biome.GetHeightVariation() * weight;
                            heightSum += baseHeight * weight;
                            weightSum += weight;
                        }
                    }

                    // For non-negative variations this stays at least 0.1, so the falloff below
                    // never divides by zero.
                    var variation = variationSum / weightSum * 0.9f + 0.1f;
                    // Example: an average base height of 0.125 gives -0.0625 here.
                    var height = (heightSum / weightSum * 4f - 1f) / 8f;

                    // Negative noise is folded up at 30%. The result shifts the ground by -0.357
                    // to +0.125 before scaling.
                    var depthNoise = _biomeDepthNoise[depthIndex++] / 8000f;
                    if (depthNoise < 0f)
                    {
                        depthNoise = -depthNoise * 0.3f;
                    }

                    depthNoise = depthNoise * 3f - 2f;
                    if (depthNoise < 0f)
                    {
                        depthNoise /= 2f;
                        if (depthNoise < -1f)
                        {
                            depthNoise = -1f;
                        }

                        depthNoise /= 1.4f;
                        depthNoise /= 2f;
                    }
                    else
                    {
                        if (depthNoise > 1f)
                        {
                            depthNoise = 1f;
                        }

                        depthNoise /= 8f;
                    }

                    height += depthNoise * 0.2f;
                    height = height * 8.5f / 8f;
                    // Counted in samples of 8 blocks. Continuing the example with raw depth noise
                    // 0: -0.134, then -0.142, so the ground lies at 7.93 samples, about 63 blocks.
                    var groundLevel = 8.5f + height * 4f;

                    for (var y = 0; y < NoiseHeight; ++y)
                    {
                        // 12 * 128 / 256 is 6 per sample, divided by the variation: at variation
                        // 0.2, one sample above the ground subtracts 30.
                        var falloff = (y - groundLevel) * 12f * 128f / 256f / variation;
                        if (falloff < 0f)
                        {
                            // Density grows four times faster below the ground, so the ground
                            // underneath stays solid.
                            falloff *= 4f;
                        }

                        var minLimit = _minLimitNoise[index] / 512f;
                        var maxLimit = _maxLimitNoise[index] / 512f;
                        // The main noise blends between the two limit noises; outside 0..1 one
                        // limit is taken alone.
                        var blend = (_mainNoise[index] / 10f + 1f) / 2f;
                        var density = (blend < 0f ? minLimit : blend > 1f ? maxLimit : minLimit + (maxLimit - minLimit) * blend) - falloff;

                        // Samples 30 to 32 are pulled down by a third each, so the top sample has
                        // density -10 and is always air.
                        if (y > 29)
                        {
                            var top = (y - 29) / 3f;
                            density = density * (1f - top) - 10f * top;
                        }

                        _densities[index++] = density;
                    }
                }
            }
        }

        /// <summary>
        /// Fills the chunk with stone where the interpolated density is positive, still water below
        /// sea level and air elsewhere, then lets each biome lay its surface blocks.
        /// </summary>
        private void GenerateTerrain(Vector2i position, IChunkContent content)
        {
            var blocks = content.Blocks;
            var worldHeight = blocks.Length / 256;
            var seaLevel = _chunkProviderSettings.SeaLevel;
            var air = _blockDataFactory.CreateBlockData(AirId);

            // Everything is reset to air first, because the fill below only writes stone and
            // water.
            for (var i = 0; i < blocks.Length; ++i)
            {
                blocks[i] = air;
            }

            // A 4-block cell window two cells wider on each side than the chunk, as
            // GenerateDensities needs for its 5 x 5 blend.
            var noiseBiomes = _genLayers[0].GetInts(position.X * 4 - 2, position.Z * 4 - 2, 10, 10);
            // The second layer gives one biome per block.
            var blockBiomes = _genLayers[1].GetInts(position.X * 16, position.Z * 16, 16, 16);

            for (var x = 0; x < 16; ++x)
            {
                for (var z = 0; z < 16; ++z)
                {
                    content.Biomes[x][z] = (byte)GetBiome(blockBiomes[x + z * 16]).BiomeId;
                }
            }

            GenerateDensities(position.X * 4, position.Z * 4, noiseBiomes);

            for (var cellX = 0; cellX < 4; ++cellX)
            {
                for (var cellZ = 0; cellZ < 4; ++cellZ)
                {
                    // Samples are stored as (x * 5 + z) * 33 + y.
                    var corner00 = (cellX * 5 + cellZ) * NoiseHeight;
                    var corner01 = (cellX * 5 + cellZ + 1) * NoiseHeight;
                    var corner10 = ((cellX + 1) * 5 + cellZ) * NoiseHeight;
                    var corner11 = ((cellX + 1) * 5 + cellZ + 1) * NoiseHeight;

                    // 32 cells of 8 blocks span 256 blocks.
                    for (var cellY = 0; cellY < NoiseHeight - 1; ++cellY)
                    {
                        var d00 = _densities[corner00 + cellY];
                        var d01 = _densities[corner01 + cellY];
                        var d10 = _densities[corner10 + cellY];
                        var d11 = _densities[corner11 + cellY];
                        // Each step moves one block up; the x and z steps are a quarter of a
                        // 4-block cell.
                        var step00 = (_densities[corner00 + cellY + 1] - d00) * 0.125f;
                        var step01 = (_densities[corner01 + cellY + 1] - d01) * 0.125f;
                        var step10 = (_densities[corner10 + cellY + 1] - d10) * 0.125f;
                        var step11 = (_densities[corner11 + cellY + 1] - d11) * 0.125f;

                        for (var subY = 0; subY < 8; ++subY)
                        {
                            var y = cellY * 8 + subY;
                            var dx0 = d00;
                            var dx1 = d01;
                            var stepX0 = (d10 - d00) * 0.25f;
                            var stepX1 = (d11 - d01) * 0.25f;

                            for (var subX = 0; subX < 4; ++subX)
                            {
                                var density = dx0;
                                var stepZ = (dx1 - dx0) * 0.25f;

                                for (var subZ = 0; subZ < 4; ++subZ)
                                {
                                    // A world lower than 256 drops the rows above its top.
                                    if (y < worldHeight)
                                    {
                                        var index = cellZ * 4 + subZ + (y << 4) + ((cellX * 4 + subX) << Chunk.SIZE_YZ_BITS);

                                        if (density > 0f)
                                        {
                                            blocks[index] = _blockDataFactory.CreateBlockData(StoneId, 0, 31);
                                        }
                                        else if (y < seaLevel)
                                        {
                                            blocks[index] = _blockDataFactory.CreateBlockData(StillWaterId, 0, 31);
                                        }
                                    }

                                    density += stepZ;
                                }

                                dx0 += stepX0;
                                dx1 += stepX1;
                            }

                            d00 += step00;
                            d01 += step01;
                            d10 += step10;
                            d11 += step11;
                        }
                    }
                }
            }

            // The surface noise varies the depth of the top layers from column to column.
            _surfaceNoise = _surfaceNoiseGen.GenerateNoiseArray(_surfaceNoise, position.X * 16, position.Z * 16, 16, 16, 0.0625f, 0.0625f, 1f);
            // unchecked lets the product wrap instead of throwing, so every chunk position gives a
            // seed.
            var random = new System.Random(unchecked(position.X * 341873128 + position.Z * 132897987 ^ _seed));

            for (var x = 0; x < 16; ++x)
            {
                for (var z = 0; z < 16; ++z)
                {
                    // The columns share one stream in x-then-z order. Changing the order changes
                    // every surface.
                    GetBiome(content.Biomes[x][z]).GenTerrainBlocks(random, content, position.X * 16 + x, position.Z * 16 + z, _surfaceNoise[x + z * 16], seaLevel);
                }
            }
        }

        /// <summary>
        /// Ids a layer yields without a biome behind them fall back to plains.
        /// </summary>
        private IBiomeGenBase GetBiome(int biomeId)
        {
            IBiomeGenBase biome;
            // The plains entry must be present for this fallback.
            return _biomeLibrary.BiomesList.TryGetValue(biomeId, out biome) ? biome : _biomeLibrary.BiomesList[(int)BiomeType.Plains];
        }
    }
}
