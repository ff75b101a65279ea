using System;
using Planet.Enums;
using Planet.Model.Common;
using Planet.Model.Map;
using Planet.Tools.NGUIExtensions;
using Planet.View.FriendshipListItem.Friendship;
using Planet.View.Game.Shared.ListItem;
using Planet.View.Shared.Windows;
using Planet.Model.View.Friendship;
using UnityEngine;
using Zenjector.Interface;

namespace Planet.View.Friendship
{
    /// <summary>
    /// Provides management API over friendship feature of the game
    /// </summary>
    internal interface IFriendshipView : IOffsettableView, IInteractableView
    {
        /// <summary>
        /// Called when filter button of users list is pressed
        /// </summary>
        event Action<FriendshipFilter> FilterButtonClicked;

        /// <summary>
        /// Called when instruction button is clicked
        /// </summary>
        event Action<bool> InstructionButtonClicked;

        /// <summary>
        /// Called when chat message input field is submitted
        /// </summary>
        event Action<string> MessageInputSubmit;

        /// <summary>
        /// Called when selected user item changes permissions
        /// </summary>
        event Action<FriendPermissions> RequestPermissionChange;

        /// <summary>
        /// Called when search username input field is submitted
        /// </summary>
        event Action<string> SearchInputSubmit;

        /// <summary>
        /// Called when item in users list is clicked
        /// </summary>
        event Action<UserInfo, FriendshipAction> UserClicked;

        /// <summary>
        /// Renders last chat message and moves chat to reflect state
        /// </summary>
        void AddLastChatMessage();

        /// <summary>
        /// Clears chat message input field
        /// </summary>
        void ClearMessageInput();

        /// <summary>
        /// Clears users list
        /// </summary>
        void ClearUsersList();

        /// <summary>
        /// Hides "Accept" and "Hide" buttons 
        /// </summary>
        void DisableActionButtons();

        /// <summary>
        /// Repositions scroll view
        /// </summary>
        /// <param name="initializeUsersList">Initializes users list if condition is true</param>
        /// <param name="chatEnabled">Has active chat with selected friend</param>
        void Refresh(bool initializeUsersList, bool chatEnabled);

        /// <summary>
        /// Selects chat message input field
        /// </summary>
        void SelectInput();

        /// <summary>
        /// Sets maximum allowed user input lengths
        /// </summary>
        /// <param name="maxMessageLength">Maximum allowed message length</param>
        /// <param name="maxPlayerNameLength">Maximum allowed player name length</param>
        void SetInputLengthRestrictions(int maxMessageLength, int maxPlayerNameLength);

        /// <summary>
        /// Fills chat and users list
        /// </summary>
        /// <param name="itemsListViewModel">Model that contains user list information</param>
        /// <param name="chatListViewModel">Model that contains chat information</param>
        void SetModel(IFriendshipItemsListViewModel itemsListViewModel, IFriendshipChatListViewModel chatListViewModel);

        /// <summary>
        /// Changes notification status for particular user
        /// </summary>
        /// <param name="userId">User id which notification status will be changed</param>
        void ShowUserNotification(long userId);
    }
}
