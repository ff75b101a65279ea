/*
 * Creates a plain Chunklet at the given position without using the chunk argument.
 */
using Planet.Tools.Map;

namespace Planet.Model.Map
{
	public class ChunkletFactory : IChunkletFactory
	{
		public IChunklet CreateChunklet(Vector3i chunkletPosition, IChunk chunk)
		{
			var chunklet = new Chunklet(chunkletPosition);
			return chunklet;
		}
	}
}
