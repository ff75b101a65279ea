/*
 * Priorities where a smaller number is more urgent; MainThread sits at -1, below Highest (0).
 */
namespace Planet.Enums.Thread
{
    public enum Priority
    {
        MainThread = -1,
        Highest = 0,
        High = 1,
        Normal = 2,
    }
}
