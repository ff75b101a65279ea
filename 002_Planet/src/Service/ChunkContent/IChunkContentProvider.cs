/*
 * Creates an IChunk for a chunk position and raises events for chunk metadata updates and for
 * chunks being set. It also offers a PreCalculate step and a map resize. The resize takes an
 * unsigned load diameter, so it can never be negative.
 */
using System;
using Planet.Model.Map;
using Planet.Tools.Map;
using protocol;
using Zenjector.Interface;

namespace Planet.Service.ChunkContent
{
	public interface IChunkContentProvider : IReleasable
	{
		event Action<Vector2i, pChunkDataEvent> ChunkMetadataUpdated;
		event Action<IChunk> ChunkSet;
		
		IChunk Create(Vector2i chunkPosition);
		void PreCalculate();
		void ResizeMap(uint loadDiameter);
	}
}
