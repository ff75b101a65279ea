/*
 * Keeps the client's rented chunks, bonus chunk positions and chunk rent suggestions, and answers
 * expiry questions from each rented chunk's TimeLeft. Reset empties all of it.
 */
using System;
using System.Collections.Generic;
using Planet.Tools.Map;

namespace Planet.Model.RentChunk
{
	public class RentChunkModel : IRentChunkModel
	{
		private Vector2i _lastChunkRentSuggestionPosition;
		private readonly TimeSpan _maxTimeForChunkWillExpireMessage = TimeSpan.FromDays( 1 );

		public RentChunkModel()
		{
			RentedChunks = new List<IRentedChunk>();
			BonusChunksPositions = new List<Vector2i>();
			IgnoredChunkRentSuggestions = new List<Vector2i>();
		}

		public void AddChunkRentSuggestion( Map.IChunk chunk, Vector2i position )
		{
			LastChunkRentSuggestion = chunk;
			_lastChunkRentSuggestionPosition = position;
		}

		public List<Vector2i> BonusChunksPositions { get; private set; }

		public bool HasChunksExpiringSoon
		{
			// True when some chunk has more than zero but under one day left; a chunk that has
			// already expired does not count.
			get { return RentedChunks.Exists( c => c.TimeLeft > TimeSpan.Zero && c.TimeLeft < _maxTimeForChunkWillExpireMessage ); }
		}

		public bool HasExpiredChunks
		{
			get { return RentedChunks.Exists( c => c.TimeLeft <= TimeSpan.Zero ); }
		}

		public List<Vector2i> IgnoredChunkRentSuggestions { get; private set; }
		public Map.IChunk LastChunkRentSuggestion { get; private set; }

		public void IgnoreLastChunkRentSuggestion()
		{
			// The position is added at most once, so ignoring the same suggestion again leaves a
			// single entry.
			if ( !IgnoredChunkRentSuggestions.Contains( _lastChunkRentSuggestionPosition ) )
			{
				IgnoredChunkRentSuggestions.Add( _lastChunkRentSuggestionPosition );
			}
		}

		public List<IRentedChunk> RentedChunks { get; private set; }

		public void Reset()
		{
			RentedChunks.Clear();
			BonusChunksPositions.Clear();
			IgnoredChunkRentSuggestions.Clear();
			LastChunkRentSuggestion = null;
		}
	}
}
