using Planet.Tools.Pool;
using Planet.View.Game.Shared;
using Planet.View.Game.Shared.ListItem;
using Zenjector.Interface;

namespace Planet.View.Friendship.FriendshipChatItem
{
    /// <summary>
    /// Model of the item in FriendshipChatInstance
    /// </summary>
    public interface IFriendshipChatItem : IListItem, IPoolable, IRuntimeInstantiatedItem
    {
        /// <summary>
        /// Offset of the chat item, which depends on it height.
        /// Calculates in <see cref="IFriendshipView"/> 
        /// </summary>
        int Offset { get; }
    }
}
