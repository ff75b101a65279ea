using Planet.View.Friendship.FriendshipChatItem;

namespace Planet.View.Factory.FriendshipChatItemFactory
{
    /// <summary>
    /// Pool of the friend chat messages.
    /// </summary>
    public interface IFriendshipChatItemFactory : IListItemFactory<IFriendshipChatItem>
    {
    }
}
