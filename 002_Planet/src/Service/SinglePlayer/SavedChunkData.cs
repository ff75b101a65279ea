/*
 * Carries one chunk's data for saving: its position, block array, biome bytes and whether lighting
 * is already calculated; NbtFileService.Save passes a list of these to the chunk processor.
 */
using Planet.Model.Map.Block;
using Planet.Tools.Map;

namespace Planet.Service.Singleplayer
{
    public struct SavedChunkData
    {
        public Vector2i Position;
        public BlockData[] BlockData;
        public byte[][] Biomes;
        public bool LightCalculated;

        public SavedChunkData(Vector2i position, BlockData[] blockData, byte[][] biomes,
            bool lightCalculated)
        {
            Position = position;
            Biomes = biomes;
            BlockData = blockData;
            LightCalculated = lightCalculated;
        }
    }
}
