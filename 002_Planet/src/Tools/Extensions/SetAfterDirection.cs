/*
 * Lists four sides, Bottom, Top, Left and Right, as a direction value.
 */
namespace Planet.Tools.Extensions
{
    public enum SetAfterDirection
    {
        Bottom,
        Top,
        Left,
        Right
    }
}
