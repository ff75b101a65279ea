/*
 * Login session kinds, implicitly 0 to 3, with None first.
 */
namespace Planet.Enums
{
    public enum SessionType
    {
        None,
        Guest,
        Facebook,
        Email
    }
}
