// Stand-in for the Unity engine: Input, with no keyboard or touch screen attached: no key is ever pressed. The
// pointer (mouse button 0 and its position) is the device's: the host or a test presses, moves and releases it.
namespace UnityEngine
{
    public static class Input
    {
        private static bool s_PointerDown;

        public static bool GetKeyUp(KeyCode key) => false;

        public static bool GetMouseButton(int button) => button == 0 && s_PointerDown;

        // In screen pixels from the bottom left; it starts at the screen's corner.
        public static Vector3 mousePosition { get; private set; }

        // The device's pointer: button 0 goes down or up where it is.
        public static void SetPointerDown(bool down)
        {
            s_PointerDown = down;
        }

        public static void MovePointer(Vector2 position)
        {
            mousePosition = position;
        }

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
