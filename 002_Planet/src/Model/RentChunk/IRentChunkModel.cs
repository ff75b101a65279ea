/*
 * Tracks the player's rented and bonus chunk positions, expiry flags and chunk rent suggestions.
 * AddChunkRentSuggestion records a chunk with its position, IgnoreLastChunkRentSuggestion acts on
 * the most recent suggestion, and Reset returns the model to its start state.
 */
using System.Collections.Generic;
using Planet.Model.Map;
using Planet.Tools.Map;

namespace Planet.Model.RentChunk
{
	public interface IRentChunkModel
	{
		List<Vector2i> BonusChunksPositions { get; }

		bool HasChunksExpiringSoon { get; }

		bool HasExpiredChunks { get; }

		List<Vector2i> IgnoredChunkRentSuggestions { get; }

		IChunk LastChunkRentSuggestion { get; }

		List<IRentedChunk> RentedChunks { get; }

		void AddChunkRentSuggestion(IChunk chunk, Vector2i position);

		void IgnoreLastChunkRentSuggestion();

		void Reset();
	}
}
