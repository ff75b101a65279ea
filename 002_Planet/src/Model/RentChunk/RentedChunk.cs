/*
 * Tracks one rented chunk's remaining time from the millisecond count given at construction and
 * raises Expiring through two one-shot System.Timers timers: a warning with false and expiry with
 * true. Both timer handlers run on thread-pool threads, not on the caller's thread.
 */
using System;
using System.Timers;
using Planet.Tools.Map;

using Timer = System.Timers.Timer;

namespace Planet.Model.RentChunk
{
	public class RentedChunk : IRentedChunk
	{
		private readonly long _dailyRentPrice;
		private readonly DateTime _eventReceivedDateTime;
		private readonly bool _isBonusChunk;
		private readonly long _timeLeft;
		private readonly string _title;

		public RentedChunk( Vector2i position, long timeLeft, long dailyRentPrice, string title, bool isBonusChunk )
		{
			Position = position;
			_eventReceivedDateTime = DateTime.Now;
			_timeLeft = timeLeft;
			_title = title;
			_dailyRentPrice = dailyRentPrice;
			_isBonusChunk = isBonusChunk;
			Expiring = null;
			// Timers need an interval that fits in an int, so counts of zero, below zero or at
			// least int.MaxValue start no timers.
			if ( timeLeft > 0 && timeLeft < int.MaxValue )
			{
				var expiredTimer = new Timer( timeLeft ) { AutoReset = false };
				expiredTimer.Elapsed += ExpiredTimerOnElapsed;
				expiredTimer.Start();
				var millisecondsBeforeExpiring = (int)TimeSpan.FromMinutes( 2 ).TotalMilliseconds;

				// When more than an hour is left the warning fires one hour before expiry:
				// 5,400,000 ms (90 minutes) gives a warning after 1,800,000 ms.
				if ( timeLeft > (long)TimeSpan.FromHours(1).TotalMilliseconds )
				{
					timeLeft -= (long)TimeSpan.FromHours(1).TotalMilliseconds;
				}
				else if ( timeLeft > millisecondsBeforeExpiring )
				{
					// With between two minutes and an hour left, the warning fires two minutes
					// before expiry.
					timeLeft -= millisecondsBeforeExpiring;
				}
				else
				{
					OnExpiring( false );
					return;
				}


				var expiringTimer = new Timer( timeLeft ) { AutoReset = false };
				expiringTimer.Elapsed += ExpiringTimerOnElapsed;
				expiringTimer.Start();
			}
		}

		public event Action<IRentedChunk, bool> Expiring;

		public long DailyRentPrice
		{
			get { return _dailyRentPrice; }
		}

		public bool IsBonusChunk
		{
			get { return _isBonusChunk; }
		}

		public bool IsExpired
		{
			get { return TimeLeft.TotalSeconds <= 0; }
		}

		public Vector2i Position { get; set; }

		public TimeSpan TimeLeft
		{
			// Time elapsed since construction is subtracted from the received count, which is
			// truncated to whole seconds: 90,500 ms counts as 90 s.
			get { return _eventReceivedDateTime - DateTime.Now + new TimeSpan( 0, 0, (int)(_timeLeft / 1000) ); }
		}

		public string Title
		{
			// A null or empty title falls back to the position, for example 3:-7.
			get { return string.IsNullOrEmpty( _title ) ? string.Format( "{0}:{1}", Position.X, Position.Z ) : _title; }
		}

		private void ExpiredTimerOnElapsed( object sender, ElapsedEventArgs elapsedEventArgs )
		{
			OnExpiring( true );
		}

		private void ExpiringTimerOnElapsed( object sender, ElapsedEventArgs elapsedEventArgs )
		{
			OnExpiring( false );
		}

		private void OnExpiring( bool expired )
		{
			var handler = Expiring;
			if ( handler != null ) handler( this, expired );
		}
	}
}
