using Planet.View.FriendshipListItem.Friendship;

namespace Planet.View.Factory.FriendshipListItemFactory
{
    /// <summary>
    /// Pool of the friend rows; each row shows the friend's skin.
    /// </summary>
    internal interface IFriendshipListItemFactory : IListItemFactory<IFriendshipListItem>
    {
    }
}
