/*
 * Dialog button roles, implicitly 0 to 2: positive, negative, neutral.
 */
namespace Planet.Enums.View
{
    public enum WindowButtonType
    {
        Positive,
        Negative,
        Neutral
    }
}
