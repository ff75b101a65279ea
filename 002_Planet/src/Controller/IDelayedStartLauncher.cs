using System;

namespace Planet.Controller
{
    /// <summary>
    /// Runs an action after a delay in milliseconds, on the main thread by default and optionally
    /// repeating.
    /// </summary>
    public interface IDelayedStartLauncher
    {
        /// <summary>
        /// Executes the action.
        /// Accurate for standalone cases such as delay before some async request
        /// Cannot be used in main thread alone
        /// </summary>
        void PerformAction(Action action, long milliseconds = 0, bool inMainThread = true, bool repeat = false);

        void StopAll();
    }
}
