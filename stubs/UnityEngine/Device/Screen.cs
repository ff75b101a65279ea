// Stand-in for the Unity engine: Screen, the size of a display that isn't there (a fixed window size).
namespace UnityEngine
{
    public static class Screen
    {
        public static int width => 1280;

        public static int height => 720;

        public static float dpi => 96f;

        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }
}
