/*
 * Six directions plus None; the members after East continue implicitly from 3 to 6.
 */
namespace Planet.Enums
{
    public enum CardinalDirections
    {
        North = 0,
        South = 1,
        East = 2,
        West,
        Top,
        Bottom,
        None
    }
}
