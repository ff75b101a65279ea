using Planet.Enums;
using Planet.Game;
using Planet.Tools;
using protocol;
using Zenjector.Interface;

namespace Planet.Controller
{
	/// <summary>
	/// A class for controlling server time on client.
	/// </summary>
	internal class MultiplayerTimeController : TimeController
	{
		private long _ticksOffset;
		private int _remainingSyncLoops;
		/// <summary>
		/// Only the fastest round trip seen is used, because it gives the smallest error in the
		/// server time estimate.
		/// </summary>
		private long _smallestRoundTripMilliseconds = long.MaxValue;

		/// <summary>
		/// Creates an instance of <see cref="T:Planet.Controller.MultiplayerTimeController" /> class.
		/// </summary>
		/// <param name="eventService">The unity event service instance.</param>
		public MultiplayerTimeController(IUnityEventService eventService) : base(eventService)
		{
		}

		/// <param name="pingEvent">
		/// The ping event instance.
		/// </param>
		public override void SyncTimeAndOffset(pPingEvent pingEvent)
		{
			SyncTime(pingEvent);

			// The tick offset is updated on every ping that carries one, even after sync sampling
			// has finished.
			if (pingEvent.ticks_offsetSpecified)
				_ticksOffset = pingEvent.ticks_offset;
		}

		private void SyncTime(pPingEvent pingEvent)
		{
			if (_remainingSyncLoops <= 0)
				return;

			if (pingEvent.client_timeSpecified && pingEvent.client_time > 0)
			{
				// Round trip measured against the client's send time echoed back in the ping.
				var roundTrip = (int) (GetCurrentMilliseconds() - pingEvent.client_time);

				if (roundTrip < _smallestRoundTripMilliseconds)
				{
					_smallestRoundTripMilliseconds = roundTrip;
					CalcServerTime(pingEvent);
				}

				// Only pings carrying a client time count toward the sync budget.
				--_remainingSyncLoops;
			}
		}

		/// <summary>
		/// Enables the client's time sync with the server.
		/// </summary>
		public override void EnableTimeSync()
		{
			_smallestRoundTripMilliseconds = long.MaxValue;
			// Starts a new window of up to 10 valid pings to sample.
			_remainingSyncLoops = 10;
		}

		/// <inheritdoc />
		/// <summary>
		/// Performs per unity's tick.
		/// </summary>
		protected override void EventServiceOnUpdate()
		{
			if (IsPaused)
				return;

			// One tick is 50 ms of server time, so 1000 ms gives 20 ticks before the offset is
			// added.
			var timeTicks = ServerTimeMilliseconds / 50L + _ticksOffset;

			// Frames shorter than 50 ms give the same tick and do nothing; a long frame jumps
			// ahead without replaying the ticks it skipped.
			if (timeTicks == Ticks)
				return;

			Ticks = timeTicks;

			DoTick();
			
			DoTickCustom();
		}

		private void CalcServerTime(pPingEvent pingEvent)
		{
			if (!pingEvent.server_timeSpecified || pingEvent.server_time <= 0)
				return;

			// Half the round trip is added as the one-way delay: server time 10000 with a 80 ms
			// round trip gives 10040.
			InitialServerTimeMilliseconds = pingEvent.server_time + _smallestRoundTripMilliseconds / 2;
			Stopwatch.Restart();
		}
	}
}
