/*
 * Account button kinds: guest (0) or Facebook (1).
 */
namespace Planet.Enums.View
{
    public enum AccountButtonType
    {
        Guest = 0,
        Facebook = 1
    }
}
