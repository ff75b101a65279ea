/*
 * Shows another player's info dialog with their name and friendship status, and for enemies also
 * their skin and armor. From it the user can mute the player, send a friendship request or answer
 * a pending one. Each Show overload stores the target player, name and show source, which every
 * later handler and the Closed notification read. ShowView subscribes to friendship service events
 * so the displayed status stays current, and Close and Release unsubscribe again. Button results
 * are resolved in ViewOnClosed according to the current friendship status. Some of them open a
 * two-checkbox permissions dialog whose own close handler sends the request or reply. Closed
 * carries the button, player id, name and source, and only the latest subscriber receives it.
 */
using System;
using System.Collections.Generic;
using Planet.Controller.Shared.AdsTools;
using Planet.Controller.Shared.Windows.DialogWindow;
using Planet.Enums;
using Planet.Enums.View;
using Planet.Model.Map.Item;
using Planet.Model.Network.Multiplayer;
using Planet.Model.View.Friendship;
using Planet.Service.Friendship;
using Planet.Service.ModalWindowsService;
using Planet.Service.Options;
using Planet.Service.Skin;
using Planet.Service.TopNotification;
using Planet.View;
using Planet.View.Game.Windows.TeleportToPlayerWindow;
using protocol;
using UnityEngine;
using Zenjector.Interface;

namespace Planet.Controller.Game.Windows.UserInfoWindow
{
    internal class UserInfoWindowController : DialogWindowController, IUserInfoWindowController
    {
        #region Events
        /// <summary>
        /// Adding a handler replaces any earlier one, so only the latest subscriber is notified.
        /// </summary>
        public event Action<WindowButtonType, long, string, UserInfoShowSource> Closed
        {
            add
            {
                _closed = null;
                _closed += value;
            }
            remove { _closed -= value; }
        }
        #endregion
        private readonly IFriendshipService _friendshipService;
        private readonly IItemStackFactory _itemStackFactory;
        private readonly IOptionsService _optionsService;
        private readonly ISkinService _skinService;
        private readonly ITopNotificationService _topNotificationService;
        private readonly IUserInfoWindowView _view;
        private readonly IWindowsService _windowsService;
        private Action<WindowButtonType, long, string, UserInfoShowSource> _closed;
        /// <summary>
        /// The name, source and target id are set by Show and read by the friendship handlers,
        /// dialog callbacks and OnClosed.
        /// </summary>
        private string _playerName;
        private UserInfoShowSource _showSource;
        private long _targetPlayerId;

        public UserInfoWindowController(IUserInfoWindowView view, IViewStack viewStack, IModalViewStack modalViewStack, ISkinService skinService, IAdsToolsController adsToolsController, IFriendshipService friendshipService, IItemStackFactory itemStackFactory, IOptionsService optionsService, IWindowsService windowsService, ITopNotificationService topNotificationService) : base(viewStack, view, modalViewStack, adsToolsController)
        {
            _view = view;
            _skinService = skinService;
            _friendshipService = friendshipService;
            _itemStackFactory = itemStackFactory;
            _optionsService = optionsService;
            _windowsService = windowsService;
            _topNotificationService = topNotificationService;
            _view.MuteButtonClicked += ViewOnMuteButtonClicked;
        }

        public override void ShowView(bool nonStackable)
        {
            // Without this guard a second ShowView on an open window would subscribe the
            // friendship handlers twice.
            if (IsShown)
            {
                return;
            }

            _friendshipService.FriendListUpdated += FriendshipServiceOnUpdated;
            _friendshipService.FriendshipRequested += FriendshipServiceOnFriendshipRequested;
            _friendshipService.FriendshipReplied += FriendshipServiceOnFriendshipReplied;
            base.ShowView(nonStackable);
        }

        public override IList<IReleasable> Release()
        {
            // Friendship events and the Closed handler are dropped before the base release, and
            // the view is added so it is released with the controller.
            Unsubscribe();
            _closed = null;
            var array = base.Release();
            array.Add(_view);
            return array;
        }

        public void SetRequiresFriendshipForTeleport(bool requiresFriendship)
        {
            _view.SetRequiresFriendshipForTeleport(requiresFriendship);
        }

        public void Show(long playerId, string playerName, UserInfoShowSource showSource)
        {
            _showSource = showSource;
            _targetPlayerId = playerId;
            _playerName = playerName;
            var friendshipStatus = _friendshipService.GetFriendshipStatus(playerId);
            // The two "?" arguments fill the remaining placeholders of the info format, which this
            // overload has no data for.
            var userInfo = string.Format(LangResources.Friendship.UserInfo, friendshipStatus.ToLocalizedString(), "?", "?");
            // The mute toggle starts from whether this player id is in the saved muted list.
            _view.SetParameters(playerName, friendshipStatus, LangResources.Friendship.UserName, userInfo, _optionsService.Options.MutedEnemyIds.Contains(_targetPlayerId));
            ShowView();
        }

        public void Show(EnemyInfo enemy, UserInfoShowSource showSource)
        {
            _showSource = showSource;
            _targetPlayerId = enemy.Id;
            _playerName = enemy.Name;
            // The loaded skin texture is freed again in Close through UnloadSkinTextures.
            var texture = _skinService.GetSkinTextureBySkinProductId(enemy.SkinId);
            var userInfo = string.Format(LangResources.Friendship.UserInfo, enemy.FriendshipStatus.ToLocalizedString(), "?", "?");
            Dictionary<ArmorType, ItemStack> armor = null;

            if (enemy.Armor != null)
            {
                // Armor slots 0 to 3 map to helmet, chest plate, leggings and boots, so at least
                // four entries are needed; a slot whose item type is 0 becomes null, meaning
                // nothing is worn there.
                armor = new Dictionary<ArmorType, ItemStack>
                {
                    { ArmorType.Helmet, enemy.Armor[0].item.type != 0 ? _itemStackFactory.CreateItemStack(enemy.Armor[0].item.type, (byte) enemy.Armor[0].size, enemy.Armor[0].item.metadata) : null },
                    { ArmorType.ChestPlate, enemy.Armor[1].item.type != 0 ? _itemStackFactory.CreateItemStack(enemy.Armor[1].item.type, (byte) enemy.Armor[1].size, enemy.Armor[1].item.metadata) : null},
                    { ArmorType.Leggins, enemy.Armor[2].item.type != 0 ? _itemStackFactory.CreateItemStack(enemy.Armor[2].item.type, (byte) enemy.Armor[2].size, enemy.Armor[2].item.metadata) : null },
                    { ArmorType.Boots, enemy.Armor[3].item.type != 0 ? _itemStackFactory.CreateItemStack(enemy.Armor[3].item.type, (byte) enemy.Armor[3].size, enemy.Armor[3].item.metadata) : null}
                };
            }

            _view.SetParameters(enemy, armor, texture, LangResources.Friendship.UserName, userInfo, _optionsService.Options.MutedEnemyIds.Contains(_targetPlayerId));
            ShowView();
        }

        public override void Close(bool forcibly = false)
        {
            // Unsubscribes first so no friendship event updates the view while it closes, and
            // textures are unloaded only after the base close.
            Unsubscribe();
            base.Close(forcibly);
            _skinService.UnloadSkinTextures();
        }

        private void FriendshipPermissionsWindowControllerOnReplyClosed(WindowButtonType windowButtonType, bool allowsEdit, bool allowsTeleport)
        {
            // Removes itself so that a later use of the shared dialog does not call this handler
            // again.
            _windowsService.TwoCheckboxDialogWindowController.Closed -= FriendshipPermissionsWindowControllerOnReplyClosed;
            switch (windowButtonType)
            {
                // Positive accepts and Negative declines with the chosen permissions; any other
                // result sends no reply, and this window stays open.
                case WindowButtonType.Positive:
                    _friendshipService.FriendshipReply(_targetPlayerId, true, allowsEdit, allowsTeleport);
                    break;
                case WindowButtonType.Negative:
                    _friendshipService.FriendshipReply(_targetPlayerId, false, allowsEdit, allowsTeleport);
                    break;
            }
        }

        private void FriendshipPermissionsWindowControllerOnRequestClosed(WindowButtonType windowButtonType, bool allowsEdit, bool allowsTeleport)
        {
            // This handler also removes itself, so it runs once per dialog.
            _windowsService.TwoCheckboxDialogWindowController.Closed -= FriendshipPermissionsWindowControllerOnRequestClosed;
            switch (windowButtonType)
            {
                // Only a Positive result logs the analytics event, shows the "request sent"
                // notification and sends the request with the chosen permissions.
                case WindowButtonType.Positive:
                    var actionName = "AddToFriends";
                    var parametersDict = new Dictionary<string, string>
                    {
                        {"Method", $"Through {_showSource}"}
                    };

                    AnalyticsWrapper.LogEventWithParameters(actionName, parametersDict);
                    _topNotificationService.ShowFriendshipNotification(string.Format(LangResources.Friendship.RequestSent, _playerName), long.MinValue, false, false, NotificationLevel.Critical);
                    _friendshipService.FriendshipRequest(_targetPlayerId, allowsEdit, allowsTeleport);
                    break;
            }

            // Whatever the dialog result, the info window is then closed and Closed is raised with
            // Neutral.
            Close();
            OnClosed(WindowButtonType.Neutral, _targetPlayerId);
        }

        private void FriendshipServiceOnFriendshipReplied(pUser pUser, bool isAccepted, FriendPermissions approvedPermissions)
        {
            // Status is refreshed only when the reply concerns the player currently shown.
            if (_targetPlayerId == pUser.id)
            {
                _view.UpdateFriendshipStatus(_friendshipService.GetFriendshipStatus(_targetPlayerId));
            }
        }

        private void FriendshipServiceOnFriendshipRequested(pUser pUser, FriendPermissions requestedPermissions)
        {
            // Likewise, only a request from the shown player refreshes the status.
            if (_targetPlayerId == pUser.id)
            {
                _view.UpdateFriendshipStatus(_friendshipService.GetFriendshipStatus(_targetPlayerId));
            }
        }

        private void FriendshipServiceOnUpdated()
        {
            // A friend list update refreshes the status for the shown player.
            _view.UpdateFriendshipStatus(_friendshipService.GetFriendshipStatus(_targetPlayerId));
        }

        private void ViewOnMuteButtonClicked(bool isMuted)
        {
            // Stores the mute choice for the shown player in the options.
            _optionsService.SetEnemyMuted(_targetPlayerId, isMuted);
        }

        protected override void ViewOnClosed(WindowButtonType windowButtonType)
        {
            switch (windowButtonType)
            {
                case WindowButtonType.Positive:
                    // For Positive, the None and Approved statuses just close the window. Pending
                    // declines the request with all permissions and returns, so the window stays
                    // open and Closed is not raised.
                    switch (_friendshipService.GetFriendshipStatus(_targetPlayerId))
                    {
                        case FriendshipStatus.None:
                        case FriendshipStatus.Approved:
                            Close(false);
                            break;
                        case FriendshipStatus.Pending:
                            _friendshipService.FriendshipReply(_targetPlayerId, false, FriendPermissions.All);
                            return;
                        default:
                            throw new ArgumentOutOfRangeException();
                    }

                    break;
                case WindowButtonType.Neutral:
                    // For Neutral, None opens the request dialog and Pending opens the reply
                    // dialog. In both cases it returns without raising Closed, since the dialog
                    // handlers decide the outcome.
                    switch (_friendshipService.GetFriendshipStatus(_targetPlayerId))
                    {
                        case FriendshipStatus.None:
                            _windowsService.TwoCheckboxDialogWindowController.Closed += FriendshipPermissionsWindowControllerOnRequestClosed;
                            _windowsService.TwoCheckboxDialogWindowController.ShowFriendshipRequestSendWindow(_playerName, true, true);
                            return;
                        case FriendshipStatus.Pending:
                            // A pending request from a player missing from AllUsers is ignored,
                            // and the window stays open with no notification.
                            if (_friendshipService.AllUsers.ContainsKey(_targetPlayerId) == false)
                            {
                                return;
                            }

                            var friend = _friendshipService.AllUsers[_targetPlayerId];
                            _windowsService.TwoCheckboxDialogWindowController.Closed += FriendshipPermissionsWindowControllerOnReplyClosed;
                            // The reply dialog starts with the permissions the requesting player
                            // offered.
                            _windowsService.TwoCheckboxDialogWindowController.ShowFriendshipRequestReceivedWindow(friend.Nickname, friend.AllowsChunksEdit, friend.AllowsTeleport);
                            return;
                        case FriendshipStatus.Approved:
                            Close(false);
                            break;
                        default:
                            throw new ArgumentOutOfRangeException();
                    }

                    break;
                case WindowButtonType.Negative:
                    // Negative does not call Close here; it only falls through to raise Closed.
                    break;
                default:
                    // Button values other than the three handled ones throw, as do unhandled
                    // friendship statuses above.
                    throw new ArgumentOutOfRangeException(nameof(windowButtonType), windowButtonType, null);
            }

            // Only reached for Negative, for Positive with None or Approved, and for Neutral with
            // Approved.
            OnClosed(windowButtonType, _targetPlayerId);
        }

        private void OnClosed(WindowButtonType windowButtonType, long playerId)
        {
            // The stored name and show source travel with every notification.
            _closed?.Invoke(windowButtonType, playerId, _playerName, _showSource);
        }

        private void Unsubscribe()
        {
            _friendshipService.FriendListUpdated -= FriendshipServiceOnUpdated;
            _friendshipService.FriendshipRequested -= FriendshipServiceOnFriendshipRequested;
            _friendshipService.FriendshipReplied -= FriendshipServiceOnFriendshipReplied;
        }
    }
}
