// Stand-in for the Unity engine: TouchScreenKeyboard, the on-screen keyboard of a touch device (none here).
namespace UnityEngine
{
    public sealed class TouchScreenKeyboard
    {
        public static bool visible => false;

        public static Rect area => Rect.zero;
    }
}
