/*
 * Releasable game clock contract. It exposes total ticks and day ticks, day, night and sun phase
 * flags, the current TimeDate and server time, and a Tick event. It also supports subscriptions
 * with a custom period, pausing, and syncing from a ping event.
 */
using System;
using Planet.Tools;
using protocol;
using Zenjector.Interface;

namespace Planet.Controller
{
    /// <summary>
    /// Marked Obsolete, so direct references are flagged with a warning; callers go through
    /// IToolsService.TimeController instead.
    /// </summary>
    [Obsolete("Do not use ITimeController directly, use IToolsService.TimeController instead")]
    public interface ITimeController : IReleasable
    {
        event Action Tick;

        int DayTicks { get; }

        bool IsDay { get; }

        bool IsNight { get; }

        bool IsSleepingTime { get; }

        bool IsSunRise { get; }

        bool IsSunSet { get; }

        TimeDate Now { get; }

        long ServerTimeMilliseconds { get; }

        long Ticks { get; }

        void EnableTimeSync();

        void SetPaused(bool isPaused);

        void SubscribeToTicksCustom(Action action, int period);

        void SyncTimeAndOffset(pPingEvent pingEvent);

        void UnsubscribeFromTicksCustom(Action action, int period = -1);
    }
}
