/*
 * Friendship actions with explicit, gapless values 0 to 13, None being 0. Changing a number
 * changes what any stored value means.
 */
namespace Planet.Enums
{
    public enum FriendshipAction
    {
        None = 0,
        ApproveFriendship = 1,
        CancelFriendship = 2,
        Chat = 3,
        DenyFriendship = 4,
        FriendshipRequest = 5,
        Select = 6,
        Teleport = 7,
        Search = 8,
        Options = 9,
        FriendshipResponse = 10,
        ChangePermission = 11,
        InviteToPlay = 12,
        ProcessInvitationToPlay = 13
    }
}
