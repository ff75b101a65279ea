/*
 * Three client update urgency levels, from None (0) to Critical (2).
 */
namespace Planet.Enums
{
    public enum ClientUpdateUrgency
    {
        None,
        Recommended,
        Critical
    }
}
