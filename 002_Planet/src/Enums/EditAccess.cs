/*
 * Three edit access levels, implicitly 0 to 2, from Private to All.
 */
namespace Planet.Enums
{
    public enum EditAccess
    {
        Private, // Для себя
        Friends,
        All
    }
}
