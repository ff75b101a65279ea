/*
 * Item stack outcomes; Hit is 0, so an unset value reads as Hit.
 */
namespace Planet.Enums
{
    public enum ApplyItemStackResult
    {
        Hit = 0,
        Ignore = 1,
        Apply = 2,
        SendCommand = 3
    }
}
