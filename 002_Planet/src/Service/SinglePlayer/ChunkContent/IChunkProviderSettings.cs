/*
 * Holds generation settings exposed as properties after Initialize, whose defaults are fixedBiome
 * -1, biomeSize 4, seaLevel 63 and riverSize 4; Load reads an NbtCompound and Save writes to an
 * NbtFile.
 */
using Planet.Service.Singleplayer.ChunkContent.Biome;
using Planet.Tools.FileProcessing;
using LibNbt.Tags;

namespace Planet.Service.Singleplayer.ChunkContent
{
    public interface IChunkProviderSettings
    {
        int FixedBiome { get; }
        int BiomeSize { get; }
        int SeaLevel { get; }
        int RiverSize { get; }

        void Initialize(int fixedBiome = -1, int biomeSize = 4, int seaLevel = 63, int riverSize = 4);
        void Load(NbtCompound compound);
        void Save(NbtFile file);
    }
}
