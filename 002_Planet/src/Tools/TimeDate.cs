/*
 * Holds game time as an unsigned tick count, with 24000 ticks per day and 1000 per hour, and shows
 * tick 0 as 06:00. Comparison, equality and hashing use the raw count including whole days.
 * Normalized and ToTime reduce it to the time of day, which TimeDatePeriod uses for its
 * time-of-day checks.
 */
using System;

namespace Planet.Tools
{
	public struct TimeDate
	{
		public const uint TicksPerDay = 24000u;
		private const uint TicksPerHour = 1000u;
		private const float TicksPerMinute = 16.666666f;
		private const float TicksPerSeconds = 0.27777776f;

		private readonly uint _ticks;

		public TimeDate(uint ticks)
		{
			this = new TimeDate();
			_ticks = ticks;
		}

		/// <summary>
		/// Subtracts 6000 so that 06:00:00 becomes tick 0 and 12:00 becomes 6000. The result goes
		/// through Tools.RepeatIndex with the day length before the cast to uint.
		/// </summary>
		public TimeDate(int hours, int minutes, int seconds)
			: this((uint)Tools.RepeatIndex((long)((TicksPerHour * hours) +
			                                      (TicksPerMinute * minutes) +
			                                      (TicksPerSeconds * seconds) - 6000), TicksPerDay))
		{
		}

		public uint Ticks
		{
			get
			{
				return _ticks;
			}
		}

		public float Normalized
		{
			get
			{
				// Fraction of the current day; for example, 30000 ticks gives 6000 / 24000 = 0.25.
				return (Ticks%TicksPerDay)/(float)TicksPerDay;
			}
		}

		public TimeDate ToTime()
		{
			return new TimeDate(Ticks%TicksPerDay);
		}

		public static explicit operator DateTime(TimeDate td)
		{
			// One game tick is 3.6 seconds, or 36,000,000 DateTime ticks, so 24000 ticks make
			// 864000000000, one day. Adding 216000000000, six hours, shows tick 0 as 06:00.
			return new DateTime(Tools.RepeatIndex((long)(td.Ticks*3.6f*1000*1000*10) + 216000000000L,
				864000000000L));
		}

		public static bool operator >(TimeDate a, TimeDate b)
		{
			return a.Ticks > b.Ticks;
		}

		public static bool operator <(TimeDate a, TimeDate b)
		{
			return a.Ticks < b.Ticks;
		}

		public static bool operator >=(TimeDate a, TimeDate b)
		{
			return a.Ticks >= b.Ticks;
		}

		public static bool operator <=(TimeDate a, TimeDate b)
		{
			return a.Ticks <= b.Ticks;
		}

		public static TimeDate operator +(TimeDate a, TimeDate b)
		{
			// Adds the raw tick counts, so the result keeps whole days instead of reducing to a
			// time of day.
			return new TimeDate(a.Ticks + b.Ticks);
		}

		public static bool operator ==(TimeDate a, TimeDate b)
		{
			return a.Ticks == b.Ticks;
		}

		public static bool operator !=(TimeDate a, TimeDate b)
		{
			return !(a.Ticks == b.Ticks);
		}

		public override int GetHashCode()
		{
			return (int)Ticks;
		}

		public override string ToString()
		{
			return "TimeDate: ticks = " + Ticks + ", time = " + (DateTime)this;
		}

		public override bool Equals(object obj)
		{
			if (obj is TimeDate)
			{
				return Ticks == ((TimeDate)obj).Ticks;
			}
			return false;
		}
	}
}
