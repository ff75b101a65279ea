/*
 * Creates IChunkContent objects and offers Recreate and Resize; the capacity is unsigned, so a
 * negative value cannot be passed.
 */
using Planet.Model.Map;

namespace Planet.Service.ChunkContent
{
	public interface IChunkContentFactory
	{
		IChunkContent Create();
		void Recreate();
		void Resize(uint newCapacity);
	}
}
