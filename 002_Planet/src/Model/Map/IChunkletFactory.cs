/*
 * Creates a chunklet at a given chunklet position for a given chunk.
 */
using Planet.Tools.Map;

namespace Planet.Model.Map
{
    public interface IChunkletFactory
    {
        IChunklet CreateChunklet(Vector3i chunkletPosition, IChunk chunk);
    }
}
