/*
 * Describes one biome to the generator: identity and climate flags, top and filler blocks, height
 * parameters, spawn lists per creature type, and random pickers for plants and trees.
 * GenTerrainBlocks fills a column and Decorate works on a chunk, both driven by a caller-supplied
 * System.Random.
 */
using Planet.Model.Map;
using Planet.Model.Singleplayer;
using Planet.Service.Singleplayer.ChunkContent.Generator;
using Planet.Tools;
using Planet.Tools.Map;

namespace Planet.Service.Singleplayer.ChunkContent.Biome
{
    public interface IBiomeGenBase
    {
        BiomeDecorator BiomeDecorator { get; }
        /// <summary>
        /// BiomeId is a byte, so ids run from 0 to 255, while IBiomeLibrary keys its dictionary by
        /// int.
        /// </summary>
        byte BiomeId { get; }
        ItemKey FillerBlock { get; }
        bool IsCanPrecipitate { get; }
        float Temperature { get; }
        ItemKey TopBlock { get; }
        bool IsHighHumidity { get; }

        void Decorate(IChunkContent chunkContent, int chunkMapX, int chunkMapZ, System.Random random);
        /// <summary>
        /// The sea level is passed in per call; IChunkProviderSettings.Initialize defaults SeaLevel
        /// to 63.
        /// </summary>
        void GenTerrainBlocks(System.Random random, IChunkContent chunkContent, int x, int z, float noiseValue, int seaLevel);
        float GetBaseHeight();
        float GetHeightVariation();
        SpawnList GetSpawnableList(Enums.CreatureType creatureType);
        bool IsEqualsTo(IBiomeGenBase biome);
        /// <summary>
        /// The grass and flower pickers return Couple&lt;byte, byte&gt; pairs, whereas
        /// PickRandomTree returns TreeData.
        /// </summary>
        Couple<byte, byte> PickRandomDoubleGrass(System.Random rand, Vector3i position);
        Couple<byte, byte> PickRandomFlower(System.Random rand, Vector3i position);
        Couple<byte, byte> PickRandomGrass(System.Random rand, Vector3i position);
        TreeData PickRandomTree(System.Random rand, Vector3i position);
    }
}
