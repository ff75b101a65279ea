/*
 * Provides friendship chat items through the shared list item factory and the container, adding
 * nothing further.
 */
using Planet.View.Friendship.FriendshipChatItem;
using Zenject;

namespace Planet.View.Factory.FriendshipChatItemFactory {
    internal class FriendshipChatItemFactory : ListItemFactory<IFriendshipChatItem>, IFriendshipChatItemFactory {
        public FriendshipChatItemFactory(DiContainer container) : base(container) {}
    }
}
