// Stand-in for the Unity engine: Handheld, the phone's vibration (no phone here).
namespace UnityEngine
{
    public static class Handheld
    {
        public static void Vibrate()
        {
        }
    }
}
