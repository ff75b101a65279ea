// Stand-in for the Unity engine: Time, the frame clock that EngineLoop advances.
using System.Diagnostics;

namespace UnityEngine
{
    public static class Time
    {
        private static readonly Stopwatch s_Clock = Stopwatch.StartNew();

        public static float time { get; internal set; }

        public static float deltaTime { get; internal set; }

        // This frame's step before timeScale.
        public static float unscaledDeltaTime { get; internal set; }

        public static float smoothDeltaTime { get; internal set; }

        public static float timeScale { get; set; } = 1f;

        /// <summary>
        /// Internal here, so game code cannot read it; Unity's Time.frameCount is public.
        /// </summary>
        internal static int frameCount { get; set; }

        public static float realtimeSinceStartup => (float) s_Clock.Elapsed.TotalSeconds;

        internal static double RealSeconds => s_Clock.Elapsed.TotalSeconds;

        internal static void Reset()
        {
            time = 0f;
            deltaTime = 0f;
            unscaledDeltaTime = 0f;
            smoothDeltaTime = 0f;
            timeScale = 1f;
            frameCount = 0;
        }
    }
}
