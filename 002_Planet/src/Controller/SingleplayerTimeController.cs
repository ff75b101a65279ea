using System;
using Planet.Enums;
using Planet.Tools;
using Zenjector.Interface;

namespace Planet.Controller
{
	/// <summary>
	/// A class for controlling singleplayer time.
	/// </summary>
	public class SingleplayerTimeController : TimeController, IChangeTime
	{
		/// <inheritdoc />
		/// <summary>
		/// A current server time in milliseconds, represented in the <see cref="T:System.Int64" /> type.
		/// </summary>
		public override long ServerTimeMilliseconds =>
			InitialServerTimeMilliseconds + (long) (UnityEngine.Time.time * 1000f);
		
		/// <summary>
		/// Seconds not yet turned into whole ticks, carried over between frames.
		/// </summary>
		private float _currentTime;

		/// <summary>
		/// Creates an instance of <see cref="T:Planet.Controller.SingleplayerTimeController" /> class.
		/// </summary>
		/// <param name="eventService">The unity event service instance.</param>
		public SingleplayerTimeController(IUnityEventService eventService) : base(eventService)
		{
			InitialServerTimeMilliseconds = GetCurrentMilliseconds();
		}

		/// <param name="ticks">Amount of ticks</param>
		public void AddTicks(long ticks)
		{
			// Zero or negative values are ignored, so ticks never go backwards here.
			if (ticks < 1)
				return;

			Ticks += ticks;
		}

		/// <summary>
		/// Initializes the time controller with specifies arguments.
		/// </summary>
		/// <param name="ticks">Time in ticks.</param>
		public void Initialize(long ticks)
		{
			Ticks = ticks;
		}

		/// <summary>
		/// Performs per unity's tick.
		/// </summary>
		protected override void EventServiceOnUpdate()
		{
			if (IsPaused)
				return;
			
			_currentTime += UnityEngine.Time.deltaTime;
			
			// Catches up with every whole 50 ms step: a 0.12 s frame runs 2 ticks and carries 0.02
			// s over.
			while (_currentTime >= 0.05f)
			{
				Ticks++;
				
				DoTick();
				
				DoTickCustom();

				_currentTime -= 0.05f;
			}
		}
	}
}
