/*
 * Holds biomes keyed by an int id, plus a set of ids used for spawning.
 */
using System.Collections.Generic;

namespace Planet.Service.Singleplayer.ChunkContent.Biome
{
    public interface IBiomeLibrary
    {
        Dictionary<int, IBiomeGenBase> BiomesList { get; }
        HashSet<int> BiomesToSpawn { get; }
    }
}
