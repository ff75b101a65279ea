/*
 * Internal joystick directions, numbered implicitly from Forward (0) to Right (3).
 */
namespace Planet.Enums.View
{
    enum JoystickButton
    {
        Forward = 0,
        Backward,
        Left,
        Right
    }
}
