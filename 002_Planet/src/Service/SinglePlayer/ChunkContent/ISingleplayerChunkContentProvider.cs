using Planet.Service.ChunkContent;

namespace Planet.Service.Singleplayer.ChunkContent
{
    /// <summary>
    /// Chunk content provider of a single-player world: chunk data comes from the local chunk
    /// provider instead of the server.
    /// </summary>
    public interface ISingleplayerChunkContentProvider : IChunkContentProvider
    {
    }
}
