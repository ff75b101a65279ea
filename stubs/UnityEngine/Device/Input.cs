// Stand-in for the Unity engine: Input, with no keyboard, mouse or touch screen attached: nothing is ever pressed.
namespace UnityEngine
{
    public static class Input
    {
        public static bool GetKeyUp(KeyCode key) => false;

        public static bool GetMouseButton(int button) => false;

        // No mouse: the pointer stays at the screen's corner.
        public static Vector3 mousePosition => Vector3.zero;

        public static float GetAxis(string axisName) => 0f;

        // No accelerometer: the engine reads zero on a device without one.
        public static Vector3 acceleration => Vector3.zero;
    }

    public static class Cursor
    {
        public static CursorLockMode lockState { get; set; }

        public static bool visible { get; set; } = true;
    }

    public enum CursorLockMode
    {
        None,
        Locked
    }

    public enum KeyCode
    {
        Return = 13,
        Escape = 27,
        Alpha1 = 49,
        Alpha9 = 57
    }
}
