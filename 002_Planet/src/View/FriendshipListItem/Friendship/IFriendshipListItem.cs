using Planet.View.Game.Shared.ListItem.IconListItem;
using Planet.Enums;
using System;
using Planet.Tools.Pool;
using Planet.View.Game.Shared;

namespace Planet.View.FriendshipListItem.Friendship
{
    /// <summary>
    /// Model of single item representing username in the friendship user list
    /// </summary>
    internal interface IFriendshipListItem : IIconListItem, IPoolable, IRuntimeInstantiatedItem
    {
        /// <summary>
        /// Called when action is completed
        /// </summary>
        event Action<IFriendshipListItem, FriendshipAction> Clicked; 

        /// <summary>
        /// Determines whether the action (accept friendship, remove or cancel request) been completed
        /// </summary>
        bool ActionPerformed { get; }

        /// <summary>
        /// Hides "Accept" and "Hide" buttons 
        /// </summary>
        void DisableActionButtons();

        /// <summary>
        /// Changes visual state of the highlight sprite of the item.
        /// </summary>
        /// <param name="state">Flag that indicates selecting (true) or deselecting (false) item</param>
        void Select(bool state);

        /// <summary>
        /// Shows notification icon and changes notification status
        /// </summary>
        void ShowNotification();
    }
}
