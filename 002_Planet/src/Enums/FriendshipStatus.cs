/*
 * Friendship states from None (0) through Pending (1) to Approved (2).
 */
namespace Planet.Enums
{
    public enum FriendshipStatus
    {
        None = 0,
        Pending = 1,
        Approved = 2
    }
}
