/*
 * Builds and runs a chain of grid layers that turn a world seed into a 2D map of integer biome
 * IDs. Each layer's GetInts asks its Parent for an area and rewrites every cell; the river mixer
 * instead takes two inputs. The Parent area is often padded by one cell on each side. Randomness
 * is deterministic. InitWorldGenSeed must run on the top layer before GetInts so the world seed
 * reaches every layer. Each cell then calls InitChunkSeed with its own coordinates before drawing
 * numbers with NextInt. The static biome library is shared by all layers and is set by
 * InitAllBiomeGenerators.
 */
using System.Collections.Generic;
using Planet.Scripts.Enums;
using Planet.Service.Singleplayer.ChunkContent.Biome;
using Planet.Service.SinglePlayer.ChunkContent.Layer;
using static Planet.Tools.Extensions.EnumExtensions;

namespace Planet.Service.Singleplayer.ChunkContent.Layer
{
    public abstract class GenLayer : IGenLayer
    {
        /// <summary>
        /// Shared by every layer instance. Each call to InitAllBiomeGenerators replaces it, and
        /// BiomesEqualOrMesaPlateau reads it, so that method needs it set first.
        /// </summary>
        private static IBiomeLibrary _biomeLibrary;

        /// <summary>
        /// Maps each variant BiomeType to the type it derives from, using BiomeTypeComparer for
        /// keys. Both BirchForestM and BirchForestMHills map to BirchForest, so a reverse lookup is
        /// not one-to-one.
        /// </summary>
        protected static readonly Dictionary<BiomeType, BiomeType> Mutated2Base = new Dictionary<BiomeType, BiomeType>(new BiomeTypeComparer())
        {
            {BiomeType.SunflowerPlains, BiomeType.Plains},
            {BiomeType.DesertM, BiomeType.Desert},
            {BiomeType.ExtremeHillM, BiomeType.ExtremeHill},
            {BiomeType.FlowerForest, BiomeType.Forest},
            {BiomeType.TaigaM, BiomeType.Taiga},
            {BiomeType.SwampM, BiomeType.Swamp},
            {BiomeType.IcePlainsSpikes, BiomeType.IcePlains},
            {BiomeType.JungleM, BiomeType.Jungle},
            {BiomeType.JungleEdgeM, BiomeType.JungleEdge},
            {BiomeType.BirchForestM, BiomeType.BirchForest},
            {BiomeType.BirchForestMHills, BiomeType.BirchForest},
            {BiomeType.RoofedForestM, BiomeType.RoofedForest},
            {BiomeType.ColdTaigaM, BiomeType.ColdTaiga},
            {BiomeType.MegaSpruceTaiga, BiomeType.MegaTaiga},
            {BiomeType.MegaSpruceTaigaHills, BiomeType.MegaTaigaHills},
            {BiomeType.ExtremeHillPlusM, BiomeType.ExtremeHillPlus},
            {BiomeType.SavannaM, BiomeType.Savanna},
            {BiomeType.MesaBryce, BiomeType.Mesa},
            {BiomeType.MesaPlateauFM, BiomeType.MesaPlateauF},
            {BiomeType.MesaPlateauM, BiomeType.MesaPlateau}
        };

        /// <summary>
        /// Fixed per layer from the constructor seed. Layers built with the same seed number, such
        /// as the several using 1000L, get the same base seed and so make the same random draws at
        /// the same coordinates.
        /// </summary>
        private readonly long _baseSeed;
        private long _chunkSeed;
        private long _worldGenSeed;
        /// <summary>
        /// Upstream layer whose output this layer transforms. It is null for the root island layer
        /// and left unset in the river mixer, which keeps its own two inputs.
        /// </summary>
        protected GenLayer Parent;

        /// <summary>
        /// Wires the whole chain, from one island layer through zoom, island, ocean, edge and biome
        /// layers plus a separate river branch, then seeds the two returned layers. Indexes 0 and 2
        /// hold the same river mixer and index 1 holds the Voronoi zoom over it.
        /// </summary>
        public static GenLayer[] InitAllBiomeGenerators(long seed, IBiomeLibrary biomeLibrary, IChunkProviderSettings chunkProviderSettings = null)
        {
            _biomeLibrary = biomeLibrary;
            GenLayer genLayer = new GenLayerIsland(1L);
            genLayer = new GenLayerFuzzyZoom(2000L, genLayer);
            GenLayerAddIsland genLayerAddIsland = new GenLayerAddIsland(1L, genLayer);
            GenLayerZoom genLayerZoom = new GenLayerZoom(2001L, genLayerAddIsland);
            GenLayerAddIsland genLayerAddIsland2 = new GenLayerAddIsland(2L, genLayerZoom);
            genLayerAddIsland2 = new GenLayerAddIsland(50L, genLayerAddIsland2);
            genLayerAddIsland2 = new GenLayerAddIsland(70L, genLayerAddIsland2);
            GenLayerRemoveTooMuchOcean genLayerRemoveTooMuchOcean = new GenLayerRemoveTooMuchOcean(2L, genLayerAddIsland2);
            SinglePlayer.ChunkContent.Layer.GenLayerAddSnow genLayerAddSnow = new SinglePlayer.ChunkContent.Layer.GenLayerAddSnow(2L, genLayerRemoveTooMuchOcean);
            GenLayerAddIsland genLayerAddIsland3 = new GenLayerAddIsland(3L, genLayerAddSnow);
            SinglePlayer.ChunkContent.Layer.GenLayerEdge genLayerEdge = new SinglePlayer.ChunkContent.Layer.GenLayerEdge(2L, genLayerAddIsland3, SinglePlayer.ChunkContent.Layer.Mode.CoolWarm);
            genLayerEdge = new SinglePlayer.ChunkContent.Layer.GenLayerEdge(2L, genLayerEdge, SinglePlayer.ChunkContent.Layer.Mode.HeatIce);
            genLayerEdge = new SinglePlayer.ChunkContent.Layer.GenLayerEdge(3L, genLayerEdge, SinglePlayer.ChunkContent.Layer.Mode.Special);
            GenLayerZoom genLayerZoom2 = new GenLayerZoom(2002L, genLayerEdge);
            genLayerZoom2 = new GenLayerZoom(2003L, genLayerZoom2);
            GenLayerAddIsland genLayerAddIsland4 = new GenLayerAddIsland(4L, genLayerZoom2);
            GenLayerDeepOcean genLayerDeepOcean = new GenLayerDeepOcean(4L, genLayerAddIsland4);
            GenLayer genLayer2 = GenLayerZoom.Magnify(1000L, genLayerDeepOcean, 0);
            // Both the biome zoom count and the river zoom count default to 4. When settings are
            // given, BiomeSize and RiverSize replace them.
            int num = 4;
            int i = num;
            if (chunkProviderSettings != null)
            {
                num = chunkProviderSettings.BiomeSize;
                i = chunkProviderSettings.RiverSize;
            }
            GenLayer parent = GenLayerZoom.Magnify(1000L, genLayer2, 0);
            GenLayerRiverInit genLayerRiverInit = new GenLayerRiverInit(100L, parent);
            GenLayerBiome parent2 = new GenLayerBiome(200L, genLayer2, chunkProviderSettings);
            GenLayer parent3 = GenLayerZoom.Magnify(1000L, parent2, 2);
            SinglePlayer.ChunkContent.Layer.GenLayerBiomeEdge genLayerBiomeEdge = new SinglePlayer.ChunkContent.Layer.GenLayerBiomeEdge(1000L, parent3);
            GenLayer parent4 = GenLayerZoom.Magnify(1000L, genLayerRiverInit, 2);
            GenLayer genLayer3 = new SinglePlayer.ChunkContent.Layer.GenLayerHills(1000L, genLayerBiomeEdge, parent4);
            GenLayer parent5 = GenLayerZoom.Magnify(1000L, genLayerRiverInit, 2);
            parent5 = GenLayerZoom.Magnify(1000L, parent5, i);
            GenLayerRiver parent6 = new GenLayerRiver(1L, parent5);
            GenLayerSmooth parent7 = new GenLayerSmooth(1000L, parent6);
            genLayer3 = new GenLayerRareBiome(1001L, genLayer3);
            // Zooms the biome map num times, adding islands after the first zoom and shores after
            // the second. With num = 4 the order is Zoom, AddIsland, Zoom, Shore, Zoom, Zoom. With
            // num = 1 it is Zoom, AddIsland, Shore. With num = 0 no zoom, island or shore layer is
            // added.
            for (int j = 0; j < num; j++)
            {
                genLayer3 = new GenLayerZoom(1000 + j, genLayer3);
                if (j == 0)
                {
                    genLayer3 = new GenLayerAddIsland(3L, genLayer3);
                }
                if (j == 1 || num == 1)
                {
                    genLayer3 = new GenLayerShore(1000L, genLayer3);
                }
            }
            GenLayerSmooth genLayerSmooth = new GenLayerSmooth(1000L, genLayer3);
            GenLayerRiverMix genLayerRiverMix = new GenLayerRiverMix(100L, genLayerSmooth, parent7);
            GenLayerVoronoiZoom genLayerVoronoiZoom = new GenLayerVoronoiZoom(10L, genLayerRiverMix);
            // Only the two returned layers are seeded directly. The river mixer's Parent is null,
            // so its InitWorldGenSeed override pushes the seed into both of its input chains.
            genLayerRiverMix.InitWorldGenSeed(seed);
            genLayerVoronoiZoom.InitWorldGenSeed(seed);
            return new GenLayer[]
            {
                genLayerRiverMix,
                genLayerVoronoiZoom,
                genLayerRiverMix
            };
        }

        /// <summary>
        /// Scrambles the seed by three rounds of s = s * (s * A + C), adding the seed back after
        /// each round. Like every mixing step here, it relies on long multiplication wrapping on
        /// overflow, which is C#'s default unchecked behaviour.
        /// </summary>
        protected GenLayer(long seed)
        {
            _baseSeed = seed;
            _baseSeed *= _baseSeed * 6364136223846793005L + 1442695040888963407L;
            _baseSeed += seed;
            _baseSeed *= _baseSeed * 6364136223846793005L + 1442695040888963407L;
            _baseSeed += seed;
            _baseSeed *= _baseSeed * 6364136223846793005L + 1442695040888963407L;
            _baseSeed += seed;
        }

        /// <summary>
        /// Resets the random state from the world seed and the cell coordinates, mixing in x and z
        /// twice each. A cell's draws therefore depend only on its position, not on the order cells
        /// are visited. Call it before any NextInt for a cell.
        /// </summary>
        public void InitChunkSeed(long x, long z)
        {
            _chunkSeed = _worldGenSeed;
            _chunkSeed *= _chunkSeed * 6364136223846793005L + 1442695040888963407L;
            _chunkSeed += x;
            _chunkSeed *= _chunkSeed * 6364136223846793005L + 1442695040888963407L;
            _chunkSeed += z;
            _chunkSeed *= _chunkSeed * 6364136223846793005L + 1442695040888963407L;
            _chunkSeed += x;
            _chunkSeed *= _chunkSeed * 6364136223846793005L + 1442695040888963407L;
            _chunkSeed += z;
        }

        /// <summary>
        /// Seeds the parent chain first, then mixes the world seed with this layer's base seed
        /// three times. Until this runs, _worldGenSeed stays zero.
        /// </summary>
        public virtual void InitWorldGenSeed(long seed)
        {
            _worldGenSeed = seed;
            if (Parent != null)
            {
                Parent.InitWorldGenSeed(seed);
            }
            _worldGenSeed *= _worldGenSeed * 6364136223846793005L + 1442695040888963407L;
            _worldGenSeed += _baseSeed;
            _worldGenSeed *= _worldGenSeed * 6364136223846793005L + 1442695040888963407L;
            _worldGenSeed += _baseSeed;
            _worldGenSeed *= _worldGenSeed * 6364136223846793005L + 1442695040888963407L;
            _worldGenSeed += _baseSeed;
        }

        /// <summary>
        /// Equal IDs give true. IDs 38 and 39 count as equal to each other and to nothing else. Any
        /// other pair is compared through the biome library with IsEqualsTo, and a missing library
        /// entry for either ID gives false.
        /// </summary>
        protected bool BiomesEqualOrMesaPlateau(int biomeIDA, int biomeIDB)
        {
            if (biomeIDA == biomeIDB)
            {
                return true;
            }
            if (biomeIDA != 38 && biomeIDA != 39)
            {
                IBiomeGenBase baseBiome = _biomeLibrary.BiomesList[biomeIDA];
                var mutatedBiome = _biomeLibrary.BiomesList[biomeIDB];
                return baseBiome != null && mutatedBiome != null && baseBiome.IsEqualsTo(mutatedBiome);
            }
            return biomeIDB == 38 || biomeIDB == 39;
        }

        protected int NextInt(int x)
        {
            // Takes the state shifted right by 24, modulo x. C# % keeps the dividend's sign, so a
            // negative remainder is shifted up: for example, -7 % 5 = -2 becomes 3, giving a
            // result in [0, x). x = 0 throws DivideByZeroException.
            int num = (int)((_chunkSeed >> 24)%x);
            if (num < 0)
            {
                num += x;
            }
            // Advances the state and mixes in the world seed, so consecutive calls for one cell
            // give different values.
            _chunkSeed *= _chunkSeed*6364136223846793005L + 1442695040888963407L;
            _chunkSeed += _worldGenSeed;
            return num;
        }

        /// <summary>
        /// Returns areaWidth * areaHeight values in row-major order, with cell (j, i) at index j +
        /// i * areaWidth.
        /// </summary>
        public abstract int[] GetInts(int areaX, int areaY, int areaWidth, int areaHeight);

        /// <summary>
        /// Returns the value held by most of the four inputs. Three or four equal values win, and
        /// so does a single pair when the other two values are distinct, so (5, 5, 6, 7) gives 5.
        /// Two different pairs such as (5, 5, 7, 7), or four distinct values, fall through to
        /// SelectRandom.
        /// </summary>
        protected virtual int SelectModeOrRandom(int x, int y, int z, int k)
        {
            return y == z && z == k ? y : x == y && x == z && x == k ? x : x == y && x == z ? x : x == y && x == k ? x : x == z && x == k ? x : x == y && z != k ? x : x == z && y != k ? x : x == k && y != z ? x : y == z && x != k ? y : y == k && x != z ? y : z == k && x != y ? z : SelectRandom(new[]
            {
                x,
                y,
                z,
                k
            });
        }

        /// <summary>
        /// Picks one element uniformly with NextInt, consuming one draw of the cell's random state.
        /// An empty array throws because NextInt(0) divides by zero.
        /// </summary>
        protected int SelectRandom(params int[] array)
        {
            return array[NextInt(array.Length)];
        }
    }
}
