/*
 * Declares the ping contract: start with time sync, stop, record event receipt and user activity,
 * query idleness, and raise bad-connection, lost-connection and ping events.
 */
using System;
using Zenjector.Interface;

namespace Planet.Controller.Network
{
    public interface IPingController : IReleasable
    {
        event Action<bool> BadConnectionStateChanged;

        event Action ConnectionLost;

        event Action<bool, long> PingAction;

        bool IsUserIdle();

        void StartAndSyncTime();

        void Stop();

        void UpdateEventReceivedTime();

        void UserActivity();
    }
}
