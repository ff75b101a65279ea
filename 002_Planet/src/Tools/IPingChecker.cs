/*
 * Starts pinging an address, with pingDelay defaulting to 1. It reports an int through Done and
 * ends on Stop.
 */
using System;

namespace Planet.Tools
{
    public interface IPingChecker
    {
        event Action<int> Done;

        void Start(string address, int pingDelay = 1);

        void Stop();
    }
}
