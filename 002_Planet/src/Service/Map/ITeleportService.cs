/*
 * Teleports to a chunk, the nearest rentable chunk, a player or spawn, and tracks an in-progress
 * flag. Success, failure and loading of all requested chunks are reported by events. The Vector2i
 * alias imports only that one type from Planet.Tools.Map.
 */
using System;
using Planet.View.Entity;
using protocol;
using Zenjector.Interface;
using Vector2i = Planet.Tools.Map.Vector2i;

namespace Planet.Service.Map
{
	public interface ITeleportService : IReleasable
	{
		event Action<TeleportChunkLoadState> AllRequestedChunksLoaded;
		event Action<ActionError> TeleportFailed;
		event Action<pMapPosition> TeleportSucceeded;

		bool IsTeleporting { get; }

		void FinishTeleport();
		void ForceSubscribe(Action action);
		/// <summary>
		/// Each of the four teleport methods has ignoreTimeLimit defaulting to false, so callers
		/// must opt in to skip the limit.
		/// </summary>
		void TeleportToChunk(Vector2i chunkPos, bool ignoreTimeLimit = false);
		void TeleportToNearestRentableChunk(bool ignoreTimeLimit = false);
		void TeleportToPlayer(long playerId, bool ignoreTimeLimit = false);
		void TeleportToSpawn(bool ignoreTimeLimit = false);
	}
}
