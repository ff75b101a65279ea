/*
 * Converts chunk, chunklet and world coordinates between the absolute frame used in pChunkPosition
 * messages and a local frame shifted by Offset. Initialize fixes Offset from the first chunk
 * position; ApplyOffset subtracts it and RemoveOffset adds it back. Reset moves Offset into
 * PreviousOffset and zeroes it, so the next Initialize can set a new origin.
 */
using System.Collections.Generic;
using Planet.Model.Map;
using Planet.Tools;
using Planet.Tools.Map;
using protocol;
using UnityEngine;
using Zenjector.Interface;

namespace Planet.Service.Map
{
	public class CoordinatesOffsetService : ICoordinatesOffsetService, IReleasable
	{
		/// <summary>
		/// Compared with a squared distance, so the threshold is 10 chunks: a gap of 10 gives 100
		/// and does not trigger, 11 gives 121 and does.
		/// </summary>
		private const int MinDistanceDifferenceForOffsetUpdateSquared = 100;
		protected bool IsInitialized;
		protected Vector2i Offset;
		protected Vector2i PreviousOffset;
		public pChunkPosition ApplyOffset(pChunkPosition chunkPosition)
		{
			return new pChunkPosition
			{
				x = chunkPosition.x - Offset.X,
				z = chunkPosition.z - Offset.Z
			};
		}

		public Vector2i ApplyOffset(int x, int z)
		{
			return new Vector2i(x, z) - Offset;
		}

		/// <summary>
		/// Only X and Z move; the chunklet's Y is kept unchanged.
		/// </summary>
		public Vector3i ApplyOffset(Vector3i chunkletPosition)
		{
			Vector2i temp = ApplyOffset((Vector2i) chunkletPosition);
			return new Vector3i(temp.X, chunkletPosition.Y, temp.Z);
		}

		public Vector2i ApplyOffset(Vector2i chunkPosition)
		{
			return chunkPosition - Offset;
		}

		/// <summary>
		/// The world point is mapped to its chunk, that chunk is shifted, and the position inside
		/// the chunk is kept.
		/// </summary>
		public Vector3 ApplyOffset(Vector3 worldPosition)
		{
			Vector2i chunkPosition = Chunk.ToChunkPosition(Vector3i.Unity2MapPosition(worldPosition));
			Vector2i newChunkPosition = ApplyOffset(chunkPosition);
			Vector3 localPosition = Chunk.ToLocalPosition(worldPosition);
			return Chunk.ToWorldPosition(newChunkPosition, localPosition);
		}

		public Bounds2i ApplyOffset(Bounds2i bounds)
		{
			return new Bounds2i(bounds.Min - Offset, bounds.Max - Offset);
		}

		/// <summary>
		/// Only the first call after construction or Reset takes effect; later calls are ignored.
		/// </summary>
		public virtual void Initialize(pChunkPosition chunkPosition)
		{
			if (IsInitialized)
			{
				return;
			}

			Offset = new Vector2i(chunkPosition.x, chunkPosition.z);
			IsInitialized = true;
			SLogger.Log(SLogger.LogComponents.Map, () => "Coordinates Offset Initialized: " + Offset.X + "," + Offset.Z);
			SLogger.LogToReport(SLogger.LogComponents.Map, "Coordinates Offset Initialized: " + Offset.X + "," + Offset.Z);
		}

		public bool IsOffsetUpdateNeededForPosition(Vector2i currentChunkPositionWithOffset, pChunkPosition newChunkPosition)
		{
			// The current local position is turned back into absolute form before being compared
			// with the absolute new position.
			return Vector2i.DistanceSquared(RemoveOffset(currentChunkPositionWithOffset), new Vector2i(newChunkPosition.x, newChunkPosition.z)) > MinDistanceDifferenceForOffsetUpdateSquared;
		}

		public pChunkPosition RemoveOffset(pChunkPosition chunkPosition)
		{
			
			return new pChunkPosition
			{
				x = chunkPosition.x + Offset.X,
				z = chunkPosition.z + Offset.Z
			};

		}

		public Vector2i RemoveOffset(Vector2i chunkPosition)
		{
			return chunkPosition + Offset;
		}

		public Bounds2i RemoveOffset(Bounds2i bounds)
		{
			return new Bounds2i(bounds.Min + Offset, bounds.Max + Offset);
		}

		public Vector3i RemoveOffset(Vector3i chunkletPosition)
		{
			Vector2i temp = RemoveOffset((Vector2i) chunkletPosition);
			return new Vector3i(temp.X, chunkletPosition.Y, temp.Z);
		}

		public Vector3i RemoveOffsetForWorldPosition(Vector3i worldPosition)
		{
			Vector2i chunkPosition = Chunk.ToChunkPosition(worldPosition);
			Vector2i newChunkPosition = RemoveOffset(chunkPosition);
			Vector3i localPosition = Chunk.ToLocalPosition(worldPosition);
			return Chunk.ToWorldPosition(newChunkPosition, localPosition);
		}

		/// <summary>
		/// Uses the origin in force before the last Reset, for positions still expressed in that
		/// older frame.
		/// </summary>
		public Vector2i RemovePreviousOffset(Vector2i chunkPosition)
		{
			return chunkPosition + PreviousOffset;
		}

		public virtual void Reset()
		{
			IsInitialized = false;
			PreviousOffset = Offset;
			Offset = Vector2i.Zero;
		}

		public IList<IReleasable> Release()
		{
			return null;
		}
	}
}
