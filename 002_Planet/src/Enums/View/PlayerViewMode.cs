/*
 * Camera modes: first person (0), third person (1), with None last.
 */
namespace Planet.Enums.View
{
    public enum PlayerViewMode
    {
        FirstPersonMode = 0,
        ThirdPersonMode = 1,
        None = 2
    }
}
