/*
 * Readiness of neighbouring chunks: all ready (0), not all ready (1), or border map (2).
 */
namespace Planet.Enums
{
    public enum NeighborChunkStatus
    {
        AllChunksReady = 0,
        NotAllChunkReady = 1,
        BorderMap = 2
    }
}
