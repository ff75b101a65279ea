/*
 * Room list filters 0 to 5, plus Found at -1 outside that range.
 */
namespace Planet.Enums
{
    public enum OwnedRoomsFilter
    {
        Found = -1,
        OwnMaps = 0,
        Friends = 1,
        ByLikes = 2,
        ByOnline = 3,
        Newest = 4,
        Recent = 5
    }
}
