using Planet.Model.RentChunk;
using Planet.Tools.Map;
using protocol;
using System.Collections.Generic;
using Zenjector.Interface;

namespace Planet.Service.RentChunk {
	/// <summary>
	/// Tracks the player's rented chunks, must be released with its scope, and raises expiry and
	/// suggestion events.
	/// </summary>
	public interface IRentChunkService : IReleasable {
		/// <summary>
		/// Raised when <see cref="IRentedChunk"/> is expiring.
		/// </summary>
		event System.Action<IRentedChunk, bool> ChunkExpiring;

		/// <summary>
		/// Raised when user needs suggestion to rent a chunk.
		/// </summary>
		event System.Action ChunkRentSuggestion;

		/// <summary>
		/// Raised when rented chunks model updated.
		/// </summary>
		event System.Action Updated;

		/// <summary>
		/// Rent chunk model.
		/// </summary>
		/// <value>The model.</value>
		IRentChunkModel Model { get; }

		/// <summary>
		/// Gets the <see cref="IRentedChunk"/> by chunk position.
		/// </summary>
		/// <returns>The rented chunk.</returns>
		/// <param name="chunkPosition">Chunk position.</param>
		IRentedChunk GetRentedChunk(Vector2i chunkPosition);

		/// <summary>
		/// Marks rent suggestion as viewed, if rent window was opened.
		/// </summary>
		void IgnoreLastChunkRentSuggestion();

		/// <summary>
		/// Checks, if the chunk is mine and not expired.
		/// </summary>
		/// <returns><c>true</c>, if chunk is mine and not expired, else <c>false</c>.</returns>
		/// <param name="position">Position.</param>
		bool IsChunkMineAndNotExpired(Vector2i position);

		/// <summary>
		/// Updates the rented chunks.
		/// </summary>
		void UpdateRentedChunks(List<pRentedChunk> rentedChunks);
	}
}
