/*
 * Chat panel buttons with explicit values 0 to 4.
 */
namespace Planet.Enums.View
{
    public enum ChatButtonType
    {
        Show = 0,
        Hide = 1,
        Clear = 2,
        Filter = 3,
        Friendship = 4
    }
}
