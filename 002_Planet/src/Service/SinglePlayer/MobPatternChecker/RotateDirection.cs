/*
 * Lists eight directions, four plain and four prefixed with Horizontal; Forward is the default
 * value 0.
 */
namespace Planet.Service.SinglePlayer.MobPatternChecker
{
    public enum RotateDirection
    {
        Forward,
        Back,
        Left,
        Right,
        HorizontalForward,
        HorizontalBack,
        HorizontalLeft,
        HorizontalRight
    }
}
