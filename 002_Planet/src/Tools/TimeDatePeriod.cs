/*
 * Describes a span between two TimeDate values. The span compares raw ticks, or, when _ignoreDate
 * is set, time of day only, where a start later than the stop means the span crosses midnight.
 * Contains tests whether a time falls in the span. InverseLerp maps a time to 0..1 across the
 * span, and both methods handle the midnight wrap.
 */
using System;

namespace Planet.Tools
{
	public struct TimeDatePeriod
	{
		private readonly bool _ignoreDate;
		private readonly TimeDate _start;
		private readonly TimeDate _stop;

		public TimeDatePeriod(TimeDate start, TimeDate stop, bool ignoreDate = true)
		{
			// Only date-aware periods must be ordered; time-of-day periods may start after they
			// stop, so they can cross midnight.
			if (!ignoreDate && start.Ticks > stop.Ticks)
			{
				throw new ArgumentException("Start is greater than stop");
			}
			_start = start;
			_stop = stop;
			_ignoreDate = ignoreDate;
		}

		public TimeDate Start
		{
			get
			{
				return _start;
			}
		}

		public TimeDate Stop
		{
			get
			{
				return _stop;
			}
		}

		public bool Contains(TimeDate timeDate)
		{
			if (_ignoreDate)
			{
				var tempTime = timeDate.ToTime();
				var startTime = Start.ToTime();
				var stopTime = Stop.ToTime();
				// Span that crosses midnight: with start 20000 and stop 4000, times 22000 and 2000
				// are inside and 10000 is not.
				if (startTime > stopTime)
				{
					return tempTime <= stopTime || (tempTime >= startTime && tempTime.Ticks <= 24000u);
				}
				return tempTime >= startTime && tempTime <= stopTime;
			}
			return timeDate >= Start && timeDate <= Stop;
		}

		public float InverseLerp(TimeDate dateTime)
		{
			uint startTicks, stopTicks, ticks;
			if (_ignoreDate)
			{
				startTicks = Start.ToTime().Ticks;
				stopTicks = Stop.ToTime().Ticks;
				ticks = dateTime.ToTime().Ticks;
				// Unrolls a span that crosses midnight by moving the stop, and any time up to the
				// stop, one day later. For example, start 20000 and stop 4000 become 20000 to
				// 28000, and time 2000 becomes 26000, giving 6000 / 8000 = 0.75.
				if (stopTicks < startTicks)
				{
					if (ticks <= stopTicks) { ticks += TimeDate.TicksPerDay; }
					stopTicks += TimeDate.TicksPerDay;
				}
			} 
			else
			{
				startTicks = Start.Ticks;
				stopTicks = Stop.Ticks;
				ticks = dateTime.Ticks;
			}
			// Returns 0 before the start and 1 at or after the stop. When start equals stop every
			// time takes one of these returns, so the division never meets a zero span.
			if (ticks < startTicks) { return 0f; }
			if (ticks >= stopTicks) { return 1f; }
			return (float)(ticks - startTicks) / (stopTicks - startTicks);
		}

		public override string ToString()
		{
			return string.Format("TimeDate: start {0}, end {1}", Start, Stop);
		}

		public override int GetHashCode()
		{
			return (Start.GetHashCode() << 16) ^ Stop.GetHashCode();
		}

		public override bool Equals(object obj)
		{
			return obj is TimeDatePeriod && Start == ((TimeDatePeriod)obj).Start &&
			       Stop == ((TimeDatePeriod)obj).Stop;
		}

		public static TimeDatePeriod operator +(TimeDatePeriod a, TimeDatePeriod b)
		{
			if (a._ignoreDate != b._ignoreDate)
			{
				throw new ArgumentException("Time periods of different types");
			}
			// The union runs from the earliest start to the latest stop by raw ticks. For
			// date-aware inputs this keeps start at or before stop, so the constructor check
			// passes.
			var start = a.Start < b.Start ? a.Start : b.Start;
			var stop = a.Stop > b.Stop ? a.Stop : b.Stop;
			return new TimeDatePeriod(start, stop, a._ignoreDate);
		}
	}
}
