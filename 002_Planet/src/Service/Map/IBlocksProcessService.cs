/*
 * Block edit service: placing and removing block data, applying a held item to a block, handling
 * modified block events, and locking or unlocking chunks. It also runs delayed puts for a chunk
 * and raises events when the height map or precipitation height map changes.
 */
using System;
using Planet.Model.Map.Block;
using Planet.Tools.Map;
using protocol;
using Zenjector.Interface;

namespace Planet.Service.Map
{
	public interface IBlocksProcessService : IReleasable
	{
		event Action HeightMapChanged;
		event Action PrecipitationHeightMapChanged;

		/// <summary>
		/// Takes a global block position rather than a chunk-local one.
		/// </summary>
		void ApplyItemToBlock(Vector3i globalPosition, pItem handItem, int tdl);
		void ProcessDelayedPutBlockOnChunk(Vector2i chunkPosition);
		void ProcessModifiedBlockEvent(BlockInfo blockInfo);
		/// <summary>
		/// Block id and metadata are bytes, so each ranges from 0 to 255. The defaults for
		/// sendEvent, notifyNeighbour and blockEntity apply to calls through this interface.
		/// </summary>
		void PutBlockData(byte blockId, byte metaData, Vector3i pos, bool sendEvent = true,
			bool notifyNeighbour = true, pBlockEntity blockEntity = null);
		/// <summary>
		/// Shares the sendEvent and notifyNeighbour flags and defaults with PutBlockData.
		/// </summary>
		void RemoveBlockData(Vector3i pos, bool sendEvent = true, bool notifyNeighbour = true);
		void UpdateListOfLockedChunks(Vector2i chunkPosition, bool needLock);
	}
}
