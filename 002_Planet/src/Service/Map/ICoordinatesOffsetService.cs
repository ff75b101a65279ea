using Planet.Tools;
using Planet.Tools.Map;
using protocol;
using Zenjector.Interface;
using UnityEngine;

namespace Planet.Service.Map
{
	/// <summary>
	/// Converts coordinates between absolute and offset form. It is set up from a pChunkPosition,
	/// can be reset, and decides whether a new position needs the offset updated. Both directions
	/// have overloads for protobuf chunk positions, Vector2i chunks, Vector3i chunklets and
	/// Bounds2i areas.
	/// </summary>
	public interface ICoordinatesOffsetService : IReleasable
	{
		pChunkPosition ApplyOffset(pChunkPosition chunkPosition);
		Vector2i ApplyOffset(int x, int z);
		Vector3i ApplyOffset(Vector3i chunkletPosition);
		Vector2i ApplyOffset(Vector2i chunkPosition);
		Bounds2i ApplyOffset(Bounds2i bounds);
		/// <summary>
		/// World positions are offset as Vector3, but the reverse goes through Vector3i in
		/// RemoveOffsetForWorldPosition, since no Vector3 RemoveOffset exists.
		/// </summary>
		Vector3 ApplyOffset(Vector3 worldPosition);
		void Initialize(pChunkPosition chunkPosition);
		/// <summary>
		/// The first argument is already offset, while the second is a raw protobuf position.
		/// </summary>
		bool IsOffsetUpdateNeededForPosition(Vector2i currentChunkPositionWithOffset, pChunkPosition newChunkPosition);
		pChunkPosition RemoveOffset(pChunkPosition chunkPosition);
		Vector2i RemoveOffset(Vector2i chunkPosition);
		Bounds2i RemoveOffset(Bounds2i bounds);
		Vector3i RemoveOffset(Vector3i chunkletPosition);
		/// <summary>
		/// Only the Vector2i chunk form has a previous-offset variant.
		/// </summary>
		Vector2i RemovePreviousOffset(Vector2i chunkPosition);
		Vector3i RemoveOffsetForWorldPosition(Vector3i worldPosition);
		void Reset();
	}
}
