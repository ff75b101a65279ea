/*
 * Three outcomes of a surrounding-chunks check, implicitly numbered 0 to 2.
 */
namespace Planet.Enums
{
    public enum CheckChunksAroundResult
    {
        Surrounded,
        SurroundedWithStubs,
        NotSurrounded
    }
}
