/*
 * List-window model of a chat history, initialized with messages and the selected user's optional
 * friendship status.
 */
using System.Collections.Generic;
using Planet.Enums;
using Planet.Model.View.Game.Windows.ListWindows;
using protocol;

namespace Planet.Model.View.Friendship
{
    public interface IFriendshipChatListViewModel : IListWindowViewModel
    {
        FriendshipStatus? SelectedUserStatus { get; }

        void Initialize(List<ChatMessage> chatHistory, FriendshipStatus? friendshipStatus);
    }
}
