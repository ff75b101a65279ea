/*
 * One rented chunk with its position, title, daily price, remaining time and bonus or expired
 * status. Its Expiring event passes the chunk and a flag.
 */
using System;
using Planet.Tools.Map;

namespace Planet.Model.RentChunk
{
	public interface IRentedChunk
	{
		event Action<IRentedChunk, bool> Expiring;

		long DailyRentPrice { get; }

		bool IsBonusChunk { get; }

		bool IsExpired { get; }

		Vector2i Position { get; set; }

		TimeSpan TimeLeft { get; }

		string Title { get; }
	}
}
