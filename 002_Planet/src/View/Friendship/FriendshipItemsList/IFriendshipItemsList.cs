using System;
using Planet.Enums;
using Planet.View.FriendshipListItem.Friendship;
using Planet.Model.View.Friendship;
using Planet.View.Game.Windows.ListWindows.ItemsList;

namespace Planet.View.Friendship.FriendshipItemsList
{
    /// <summary>
    /// Provides management API over items list feature of the game
    /// </summary>
    internal interface IFriendshipItemsList : IItemsList<IFriendshipListItem, IFriendshipItemsListViewModel>
    {
        /// <summary>
        /// Invokes when friendship item is clicked (sends appropriate action)
        /// </summary>
        event Action<UserInfo, FriendshipAction> Clicked;

        /// <summary>
        /// Checks if an action in the friendship window has been completed (reset before performing an action)
        /// </summary>
        bool WasActionPerformedOnSelectedItem { get; }

        /// <summary>
        /// Removes all items from list
        /// </summary>
        void Clear();

        /// <summary>
        /// Hides "Accept" and "Hide" buttons 
        /// </summary>
        void DisableActionButtons();

        /// <summary>
        /// Selects item with specified userId
        /// </summary>
        /// <param name="userId">User id which will be selected</param>
        /// <returns>Returns true if item was selected and false if item was not found</returns>
        bool SelectUser(long userId);

        /// <summary>
        /// Changes notification status for particular user
        /// </summary>
        /// <param name="userId">User id which notification status will be changed</param>
        void ShowUserNotification(long userId);
    }
}
