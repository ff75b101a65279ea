using Planet.Model.View.Friendship;
using Planet.View.Game.Windows.ListWindows.ItemsList;
using Planet.View.Friendship.FriendshipChatItem;
using System;

namespace Planet.View.Friendship.FriendshipChatItemsList
{
    /// <summary>
    /// Provides management API over chat items feature of the game
    /// </summary>
    public interface IFriendshipChatItemsList : IItemsList<IFriendshipChatItem, IFriendshipChatListViewModel>
    {
        /// <summary>
        /// Called when instructions button is clicked
        /// </summary>
        event Action<bool> InstructionButtonClicked;

        /// <summary>
        /// Renders last chat message and moves chat to reflect state. Avoid "RepositionChat" scroll view action if possible
        /// </summary>
        void AddLastChatMessage();

        /// <summary>
        /// Hides instructions text on the top of the window
        /// </summary>
        void DisableInstructions();

        /// <summary>
        /// Creates or updates list items.
        /// </summary>
        /// <param name="viewModel">Items list model</param>
        /// <param name="resetPosition">Resets scroll positions</param>
        void SetModel(IFriendshipChatListViewModel viewModel, bool resetPosition = true, bool chatEnabled = false);
    }
}
