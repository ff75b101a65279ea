/*
 * Base class for game clocks. It turns Ticks into a position within a 24000-tick day and the named
 * day-phase flags. Ticks has a protected setter and the Update handler is abstract, so derived
 * classes advance the clock and raise ticks through DoTick and DoTickCustom. Listeners either use
 * the Tick event or register an action with a period in ticks, which is called on ticks that the
 * period divides evenly. Server time is an initial offset plus a stopwatch, and Release unhooks
 * from the update event and drops all subscribers.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Planet.Tools;
using protocol;
using UnityEngine;
using Zenjector.Interface;

namespace Planet.Controller
{
    public abstract class TimeController : ITimeController
    {
        /// <summary>
        /// The day phases below are tick positions within DayLength; at MillisecondsPerTick one day
        /// is 24000 × 50 = 1,200,000 ms.
        /// </summary>
        public const int DayLength = 24000;
        public const int DayStart = 0;
        public const int EveningMiddle = 12900;
        public const int EveningStart = 12000;
        public const int MaxSleepingTicks = 23458;
        public const int MillisecondsPerTick = 50;
        public const int MillisecondsToSecond = 1000;
        private const int MinSleepingTicks = 12541;
        public const int MorningMiddle = 23100;
        private const int MorningStart = 22200;
        public const int Night = 15600;
        private const int NightEnd = 20400;
        private const int NightStart = 13800;
        public const int TickPerSecond = 20;

        /// <summary>
        /// Maps a period in ticks to its actions; indexed access lets DoTickCustom walk keys and
        /// values by position.
        /// </summary>
        private readonly IndexedDictionary<int, List<Action>> _tickCustomSubscribers;

        private IUnityEventService _eventService;
        protected readonly Stopwatch Stopwatch = new Stopwatch();
        protected long InitialServerTimeMilliseconds;
        /// <summary>
        /// Starts paused and only SetPaused changes it; derived classes read it.
        /// </summary>
        protected bool IsPaused = true;

        protected TimeController(IUnityEventService eventService)
        {
            _tickCustomSubscribers = new IndexedDictionary<int, List<Action>>();
            _eventService = eventService;
            _eventService.Update += EventServiceOnUpdate;
        }

        public event Action Tick;

        /// <summary>
        /// Ticks 50000 gives 50000 % 24000 = 2000, which IsDay accepts.
        /// </summary>
        public int DayTicks => (int) (Ticks%DayLength);

        public bool IsDay => DayTicks >= DayStart && DayTicks < EveningStart;

        /// <summary>
        /// The phases overlap: tick 21000 is night, sunrise and sleeping time at once, and 12600 is
        /// both sunset and sleeping time.
        /// </summary>
        public bool IsNight => DayTicks >= NightStart && DayTicks < MorningStart;

        /// <summary>
        /// Both bounds are inclusive here, unlike the other phases.
        /// </summary>
        public bool IsSleepingTime => DayTicks >= MinSleepingTicks && DayTicks <= MaxSleepingTicks;

        public bool IsSunRise => DayTicks >= NightEnd && DayTicks < DayLength;

        public bool IsSunSet => DayTicks >= EveningStart && DayTicks < Night;

        public Tools.TimeDate Now => new Tools.TimeDate((uint) DayTicks);

        public virtual long ServerTimeMilliseconds => InitialServerTimeMilliseconds + Stopwatch.ElapsedMilliseconds;

        public long Ticks { get; protected set; }

        public virtual IList<IReleasable> Release()
        {
            Tick = null;
            _tickCustomSubscribers.Clear();
            _eventService.Update -= EventServiceOnUpdate;
            _eventService = null;
            return null;
        }

        public virtual void EnableTimeSync() {}

        public void SetPaused(bool isPaused)
        {
            IsPaused = isPaused;
        }

        public void SubscribeToTicksCustom(Action action, int period)
        {
            // Zero and negative periods are rejected because DoTickCustom takes Ticks modulo the
            // period.
            if (period <= 0)
            {
                throw new ArgumentException("Period argument should be greater than 0.");
            }

            // Actions are grouped per period, and the same action added twice runs twice.
            var index = _tickCustomSubscribers.IndexOfKey(period);
            if (index == -1)
            {
                _tickCustomSubscribers.Add(period, new List<Action> {action});
            }
            else
            {
                _tickCustomSubscribers.Values[index].Add(action);
            }
        }

        public virtual void SyncTimeAndOffset(pPingEvent pingEvent) {}

        public void UnsubscribeFromTicksCustom(Action action, int period = -1)
        {
            // With a known period, only the first matching entry in that period is removed; the
            // default -1, or any unknown period, removes every occurrence from all periods.
            var periodIndex = _tickCustomSubscribers.IndexOfKey(period);
            if (periodIndex > -1)
            {
                _tickCustomSubscribers.Values[periodIndex].Remove(action);
                return;
            }

            for (var i = 0; i < _tickCustomSubscribers.Count; i++)
            {
                var itemsList = _tickCustomSubscribers.Values[i];
                while (itemsList.Contains(action))
                {
                    _tickCustomSubscribers.Values[i].Remove(action);
                }
            }
        }

        public static long GetCurrentMilliseconds()
        {
            // DateTime ticks are 100 ns, so dividing by TicksPerMillisecond gives milliseconds on
            // the local clock since DateTime's zero point.
            return DateTime.Now.Ticks/TimeSpan.TicksPerMillisecond;
        }

        protected abstract void EventServiceOnUpdate();

        protected void DoTick()
        {
            if (Tick != null)
            {
                Tick();
            }
        }

        protected void DoTickCustom()
        {
            if (_tickCustomSubscribers == null)
            {
                return;
            }

            for (var i = 0; i < _tickCustomSubscribers.Count; i++)
            {
                var period = _tickCustomSubscribers.Keys[i];
                // A period of 20 fires at Ticks 0, 20 and 40 and is skipped at 41.
                if (Ticks%period != 0)
                {
                    continue;
                }

                // Count is re-read on each pass, so an action that subscribes to the same period
                // during this loop also runs on this tick.
                for (var j = 0; j < _tickCustomSubscribers.Values[i].Count; j++)
                {
                    _tickCustomSubscribers.Values[i][j]();
                }
            }
        }
    }
}
