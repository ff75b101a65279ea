/*
 * Drives the friends screen: it shows users, search results and chat for the selected user, and
 * turns clicks in the view into calls on the friendship service or permission dialogs. View events
 * are wired once in the constructor, while service events are subscribed in ShowView and removed
 * in Hide, so service updates only reach the screen while it is shown. Results come back as
 * service events, which refresh the items and chat view models and then redraw the view.
 * _lastAction links failure reports back to the action the user started, and the Closed and
 * InviteUserSelected events tell the owner when to teleport to a friend or invite a user.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Planet.Controller.Shared.AdsTools;
using Planet.Enums;
using static Planet.Enums.LangResources;
using Planet.Enums.View;
using Planet.Model.Options;
using Planet.Model.View.Friendship;
using Planet.Scripts.Enums.View;
using Planet.Service.Configuration;
using Planet.Service.Friendship;
using Planet.Service.ModalWindowsService;
using Planet.Service.TopNotification;
using Planet.Tools;
using Planet.Tools.Extensions;
using Planet.View;
using Planet.View.Friendship;
using protocol;

namespace Planet.Controller.Friendship
{
    using Friendship = Planet.Enums.LangResources.Friendship;

    internal class FriendshipController : OffsettableViewController, IFriendshipController
    {
        /// <summary>
        /// Supplies the local player id, which TeleportToFriend uses to check whether the friend's
        /// room may be joined.
        /// </summary>
        private readonly IAccount _account;
        private readonly IFriendshipChatListViewModel _chatListViewModel;
        private readonly IConfigurationService _configurationService;
        private readonly IDelayedStartLauncher _delayedStartLauncher;
        private readonly IFriendshipService _friendshipService;
        private readonly IFriendshipItemsListViewModel _itemsListViewModel;
        private readonly IOptions _options;
        private readonly ITopNotificationService _topNotificationService;
        private readonly IFriendshipView _view;
        private readonly IWindowsService _windowsService;
        /// <summary>
        /// The last action the user started here; FriendshipServiceOnActionFailed ignores any
        /// failure whose action does not match it.
        /// </summary>
        private FriendshipAction _lastAction;
        /// <summary>
        /// Kept because the dialog close handlers only receive the button type, so
        /// TeleportPermissionRequiredDialogOnClosed reads the target user from here.
        /// </summary>
        private UserInfo _userBeingInvitedToPlay;
        /// <summary>
        /// Read by InvitationToPlayRecievedDialogOnClosed to teleport to the player who sent the
        /// invitation once the dialog is accepted.
        /// </summary>
        private UserInfo _userInvitingToPlay;

        public FriendshipController(IViewStack viewStack, IAdsToolsController adsToolsController, IFriendshipView view,
            IFriendshipService friendshipService, IFriendshipItemsListViewModel itemsListViewModel,
            IFriendshipChatListViewModel chatListViewModel, IWindowsService windowsService,
            ITopNotificationService topNotificationService, IDelayedStartLauncher delayedStartLauncher,
            IOptions options, IConfigurationService configurationService, IAccount account)
            : base(viewStack, adsToolsController, view)
        {
            _view = view;
            _friendshipService = friendshipService;
            _itemsListViewModel = itemsListViewModel;
            _chatListViewModel = chatListViewModel;
            _windowsService = windowsService;
            _topNotificationService = topNotificationService;
            _delayedStartLauncher = delayedStartLauncher;
            _options = options;
            _configurationService = configurationService;
            _account = account;
            // View events are subscribed here and never removed, so they stay wired for the whole
            // life of the controller, even while the screen is hidden.
            _view.SetModel(_itemsListViewModel, _chatListViewModel);
            _view.SetInputLengthRestrictions(_friendshipService.MaxMessageLength, _friendshipService.MaxPlayerNameLength);
            _view.SearchInputSubmit += ViewOnSearchInputSubmit;
            _view.MessageInputSubmit += ViewOnMessageInputSubmit;
            _view.UserClicked += ViewOnUserClicked;
            _view.FilterButtonClicked += ViewOnFilterButtonClicked;
            _view.InstructionButtonClicked += ViewOnInstructionButtonClicked;
            _view.RequestPermissionChange += ViewOnRequestPermissionChange;
        }

        public event Action<UserInfo> Closed;

        public event Action<UserInfo> InviteUserSelected;

        /// <summary>
        /// long.MinValue means "no user given"; in that case the service's last chatted user is
        /// used, and if that is also long.MinValue, nothing is selected.
        /// </summary>
        public void Show(long playerId = long.MinValue, bool showInput = false)
        {
            // Called first so that service events are subscribed and the full list is built before
            // any user is selected.
            ShowView(false);
            if (playerId == long.MinValue)
            {
                playerId = _friendshipService.LastChattedUser;
            }
            if (playerId != long.MinValue)
            {
                UserInfo userInfo;
                if (_friendshipService.AllUsers.TryGetValue(playerId, out userInfo))
                {
                    // Selection goes through _delayedStartLauncher instead of happening at once,
                    // so it runs after the list has been rebuilt by ShowView.
                    _delayedStartLauncher.PerformAction(() => { SelectUser(userInfo); }, 100L, true, false);
                    if (showInput)
                    {
                        _view.SelectInput();
                    }
                }
                else
                {
                    // An id that is not in AllUsers is only logged; the screen stays open with no
                    // selection.
                    SLogger.LogError(SLogger.LogComponents.Friendship,
                        "Can't find a user with id " + playerId + " in AllUsers collection");
                }
            }
        }

        public override void Hide()
        {
            // Deselecting first clears the service's SelectedUserId, so the service no longer
            // treats a user as open once the screen is hidden.
            DeselectUser();
            _friendshipService.ActionFailed -= FriendshipServiceOnActionFailed;
            _friendshipService.Chatted -= FriendshipServiceOnChatted;
            _friendshipService.FindUserSucceeded -= FriendshipServiceOnFindUserSucceeded;
            _friendshipService.FriendshipCancelled -= FriendshipServiceOnFriendshipCancelled;
            _friendshipService.FriendshipReplied -= FriendshipServiceOnFriendshipReplied;
            _friendshipService.FriendshipRequested -= FriendshipServiceOnFriendshipRequested;
            _friendshipService.FriendUpdated -= FriendshipServiceOnFriendUpdated;
            _friendshipService.FriendListUpdated -= FriendshipServiceOnFriendListUpdated;
            _friendshipService.PermissionsChangeRequested -= FriendshipServiceOnPermissionsChangeRequested;
            base.Hide();
        }

        public override void ShowView(bool nonStackable)
        {
            // Returning early stops a second Show from subscribing the same handlers again, which
            // would make each service event fire twice.
            if (IsShown)
            {
                return;
            }
            _friendshipService.ActionFailed += FriendshipServiceOnActionFailed;
            _friendshipService.Chatted += FriendshipServiceOnChatted;
            _friendshipService.FindUserSucceeded += FriendshipServiceOnFindUserSucceeded;
            _friendshipService.FriendshipCancelled += FriendshipServiceOnFriendshipCancelled;
            _friendshipService.FriendshipReplied += FriendshipServiceOnFriendshipReplied;
            _friendshipService.FriendshipRequested += FriendshipServiceOnFriendshipRequested;
            _friendshipService.FriendUpdated += FriendshipServiceOnFriendUpdated;
            _friendshipService.PermissionsChangeRequested += FriendshipServiceOnPermissionsChangeRequested;
            _friendshipService.FriendListUpdated += FriendshipServiceOnFriendListUpdated;
            base.ShowView(nonStackable);
            // Every time the screen opens, the list is rebuilt from all known users with the
            // default filter, which drops any earlier search filter.
            RefreshUsersList(_friendshipService.AllUsers, FriendshipFilter.Default);
        }

        public override void Close(bool forcibly = false)
        {
            if (forcibly)
            {
                // A forced close removes every Closed subscriber, so a later OnClosed raises
                // nothing.
                Closed = null;
            }
            base.Close(forcibly);
            // Reset after closing so that a late failure report from the last session cannot match
            // and show a notification.
            _lastAction = FriendshipAction.None;
        }

        /// <summary>
        /// Close handler for the "friend request received" dialog. A positive answer accepts the
        /// request with the two checkbox values as permissions; any other button denies it.
        /// </summary>
        private void FriendshipPermissionsWindowControllerOnFriendResponseClosed(WindowButtonType windowButtonType,
            bool allowsEdit, bool allowsTeleport)
        {
            // The two-checkbox dialog controller is shared by several flows, so each handler
            // removes itself first; otherwise a later dialog would run this handler as well.
            _windowsService.TwoCheckboxDialogWindowController.Closed -= FriendshipPermissionsWindowControllerOnFriendResponseClosed;
            if (windowButtonType == WindowButtonType.Positive)
            {
                // Marks the selected user as being approved and disables the action buttons until
                // the service reports back, so the request cannot be sent twice.
                _itemsListViewModel.SelectedUser.IsApproveStarted = true;
                _friendshipService.FriendshipReply(_itemsListViewModel.SelectedUser.Id, true, allowsEdit, allowsTeleport);
                _view.DisableActionButtons();
            }
            else
            {
                DenyFriendship();
            }
        }

        private void FriendshipPermissionsWindowControllerOnFriendshipRequestSendClosed(WindowButtonType windowButtonType,
            bool allowsEdit,
            bool allowsTeleport)
        {
            _windowsService.TwoCheckboxDialogWindowController.Closed -= FriendshipPermissionsWindowControllerOnFriendshipRequestSendClosed;
            if (windowButtonType == WindowButtonType.Positive)
            {
                _view.DisableActionButtons();
                // Logged to analytics before the request is sent; the confirmation notification is
                // shown at once, without waiting for the server.
                const string AnalyticsEvtFriendRequestSent = "AddToFriends";
                AnalyticsWrapper.LogEventWithParameters(AnalyticsEvtFriendRequestSent, new Dictionary<string, string>
                {
                    {"Method", "Through Main Buddy List window"}
                });
                _friendshipService.FriendshipRequest(_itemsListViewModel.SelectedUser.Id, allowsEdit, allowsTeleport);
                ShowNotification(string.Format(Friendship.RequestSent, _itemsListViewModel.SelectedUser.Nickname),
                    false, false);
            }
        }

        /// <summary>
        /// Positive applies the permissions ticked in the dialog. Negative sends the user's current
        /// Permissions back unchanged, which answers the change request without granting anything
        /// new. Any other button type does nothing.
        /// </summary>
        private void FriendshipPermissionsWindowControllerOnPermissionRequestedClosed(WindowButtonType windowButtonType,
            bool allowsEdit, bool allowsTeleport)
        {
            _windowsService.TwoCheckboxDialogWindowController.Closed -= FriendshipPermissionsWindowControllerOnPermissionRequestedClosed;
            if (windowButtonType == WindowButtonType.Positive)
            {
                _friendshipService.ChangeFriendshipPermission(_itemsListViewModel.SelectedUser.Id, allowsEdit, allowsTeleport);
            }
            else if (windowButtonType == WindowButtonType.Negative)
            {
                _friendshipService.ChangeFriendshipPermission(_itemsListViewModel.SelectedUser.Id,
                    _itemsListViewModel.SelectedUser.Permissions);
            }
        }

        /// <summary>
        /// Only failures of the action this controller last started are shown, so failures caused
        /// by other screens stay silent. Approve, cancel and search failures also rebuild the full
        /// list, because the shown statuses may be stale. Any action not listed, such as Teleport,
        /// throws if it matches _lastAction.
        /// </summary>
        private void FriendshipServiceOnActionFailed(FriendshipAction friendshipAction)
        {
            if (friendshipAction != _lastAction)
            {
                return;
            }
            string notification = Friendship.SomethingWentWrong;
            bool updateUserJustInCase;
            switch (friendshipAction)
            {
                case FriendshipAction.Chat:
                    updateUserJustInCase = false;
                    break;
                case FriendshipAction.FriendshipRequest:
                    notification = Friendship.RequestAlreadySent;
                    updateUserJustInCase = false;
                    break;
                case FriendshipAction.ApproveFriendship:
                case FriendshipAction.CancelFriendship:
                case FriendshipAction.Search:
                    updateUserJustInCase = true;
                    break;
                default:
                    throw new ArgumentOutOfRangeException("friendshipAction", friendshipAction, null);
            }
            ShowNotification(notification);
            if (updateUserJustInCase)
            {
                RefreshUsersList(_friendshipService.AllUsers, FriendshipFilter.Default);
            }
        }

        /// <summary>
        /// A message for the open conversation is appended to the chat; one for any other user only
        /// marks that user in the list.
        /// </summary>
        private void FriendshipServiceOnChatted(long userId, string message, bool isMine)
        {
            if (_itemsListViewModel.SelectedUser != null && _itemsListViewModel.SelectedUser.Id == userId)
            {
                _view.AddLastChatMessage();
            }
            else
            {
                _view.ShowUserNotification(userId);
            }
        }

        /// <summary>
        /// The search results replace the shown list. The filter keeps every current bit and adds
        /// Search, so other active filters stay on.
        /// </summary>
        private void FriendshipServiceOnFindUserSucceeded(Dictionary<long, UserInfo> friendInfos)
        {
            RefreshUsersList(friendInfos,
                FriendshipFilter.Search | (_itemsListViewModel.Filter & ~FriendshipFilter.Search));
        }

        private void FriendshipServiceOnFriendListUpdated()
        {
            FilterAndRefreshFriendsList();
        }

        /// <summary>
        /// Runs a search again only when the cancelled user's nickname contains the current search
        /// text. LocalSearch takes priority over a server search, the same order as
        /// FilterAndRefreshFriendsList. The Contains check here is case-sensitive, unlike
        /// LocalSearch.
        /// </summary>
        private void FriendshipServiceOnFriendshipCancelled(pUser userInfo)
        {
            ShowNotification(string.Format(Friendship.FriendshipCancelled, userInfo.nickname), false);
            if (!string.IsNullOrEmpty(_itemsListViewModel.SearchText) &&
                userInfo.nickname.Contains(_itemsListViewModel.SearchText))
            {
                if (_itemsListViewModel.Filter.HasFlagFast(FriendshipFilter.LocalSearch))
                {
                    LocalSearch(_itemsListViewModel.SearchText);
                }
                else if (_itemsListViewModel.Filter.HasFlagFast(FriendshipFilter.Search))
                {
                    _friendshipService.SearchUser(_itemsListViewModel.SearchText);
                }
            }
        }

        private void FriendshipServiceOnFriendshipReplied(pUser userInfo, bool isAccepted, FriendPermissions approvedPermissions)
        {
            ShowNotification(string.Format(
                isAccepted ? Friendship.UserAcceptedFriendship : Friendship.UserDeniedFriendship, userInfo.nickname),
                false);
        }

        private void FriendshipServiceOnFriendshipRequested(pUser userInfo, FriendPermissions requestedPermissions)
        {
            ShowNotification(string.Format(Friendship.FriendshipRequested, userInfo.nickname),
                false);
        }

        /// <summary>
        /// If the updated friend matches the active search text, the search is run again so the
        /// result list shows the change; in every other case the view is only redrawn with the
        /// current model.
        /// </summary>
        private void FriendshipServiceOnFriendUpdated(pFriend pFriend, bool notify)
        {
            if (!string.IsNullOrEmpty(_itemsListViewModel.SearchText) &&
                pFriend.user.nickname.Contains(_itemsListViewModel.SearchText))
            {
                if (_itemsListViewModel.Filter.HasFlagFast(FriendshipFilter.LocalSearch))
                {
                    LocalSearch(_itemsListViewModel.SearchText);
                }
                else if (_itemsListViewModel.Filter.HasFlagFast(FriendshipFilter.Search))
                {
                    _friendshipService.SearchUser(_itemsListViewModel.SearchText);
                }
            }
            else
            {
                RefreshView();
            }
        }

        private void FriendshipServiceOnPermissionsChangeRequested(pUser userInfo)
        {
            ShowNotification(string.Format(Friendship.PermissionsChangeRequested, userInfo.nickname), false);
        }

        /// <summary>
        /// Accepting a received invitation sends it through the normal Teleport path, so every
        /// check in TeleportToFriend still applies.
        /// </summary>
        private void InvitationToPlayRecievedDialogOnClosed(WindowButtonType buttonType)
        {
            _windowsService.DialogWindowController.Closed -= InvitationToPlayRecievedDialogOnClosed;
            if (buttonType != WindowButtonType.Positive)
            {
                return;
            }
            ViewOnUserClicked(_userInvitingToPlay, FriendshipAction.Teleport);
        }

        private void TeleportPermissionRequiredDialogOnClosed(WindowButtonType buttonType)
        {
            _windowsService.DialogWindowController.Closed -= TeleportPermissionRequiredDialogOnClosed;
            if (buttonType != WindowButtonType.Positive)
            {
                return;
            }
            // Asks the player who was being invited for teleport permission only; no other
            // permission is requested.
            _friendshipService.RequestNewFriendPermissions(_userBeingInvitedToPlay.Id, FriendPermissions.AllowTeleport);
        }

        /// <summary>
        /// Clicking a filter that is already active switches it off and turns Default back on.
        /// Clicking an inactive one first clears the bits of the constant mask, then sets the
        /// clicked filter.
        /// </summary>
        private void ViewOnFilterButtonClicked(FriendshipFilter value)
        {
            if (_itemsListViewModel.Filter.HasFlagFast(value))
            {
                _itemsListViewModel.Filter ^= value;
                _itemsListViewModel.Filter |= FriendshipFilter.Default;
            }
            else
            {
                _itemsListViewModel.Filter &= ~(FriendshipFilter) 29;
                _itemsListViewModel.Filter |= value;
            }

            // After the filter changes, the selected user may no longer be listed. Each item's
            // Second is cast to UserInfo and compared by Id; if none matches, the selection and
            // chat are cleared.
            if (_itemsListViewModel.SelectedUser != null)
            {
                bool userIsStillInTheList = false;
                foreach (Couple<string, object> item in _itemsListViewModel.Items)
                {
                    UserInfo userInfo = (UserInfo) item.Second;
                    if (userInfo.Id == _itemsListViewModel.SelectedUser.Id)
                    {
                        userIsStillInTheList = true;
                        break;
                    }
                }
                if (!userIsStillInTheList)
                {
                    DeselectUser();
                }
            }
            RefreshView();
        }

        /// <summary>
        /// The mark button sends a reply for a pending request or a new request for a stranger.
        /// Every other mix of status and button is only logged, and an unknown status throws.
        /// </summary>
        private void ViewOnInstructionButtonClicked(bool isMarkButton)
        {
            UserInfo userInfo = _itemsListViewModel.SelectedUser;
            if (userInfo == null)
            {
                return;
            }
            switch (userInfo.Status)
            {
                case FriendshipStatus.Approved:
                    SLogger.LogError(SLogger.LogComponents.Friendship, "This shouldn't happen [FriendshipController.ViewOnInstructionButtonClicked] FriendshipStatus.Approved");
                    break;
                case FriendshipStatus.Pending:
                    if (isMarkButton)
                    {
                        FriendshipResponse(userInfo);
                    }
                    else
                    {
                        SLogger.LogError(SLogger.LogComponents.Friendship,
                            "This shouldn't happen [FriendshipController.ViewOnInstructionButtonClicked] FriendshipStatus.Pending");
                    }
                    break;
                case FriendshipStatus.None:
                    if (isMarkButton)
                    {
                        FriendshipRequest(userInfo);
                    }
                    else
                    {
                        SLogger.LogError(SLogger.LogComponents.Friendship,
                            "This shouldn't happen [FriendshipController.ViewOnInstructionButtonClicked] FriendshipStatus.None");
                    }
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Chat needs a selected user whose friendship is Approved and a non-empty message.
        /// _lastAction is set before sending, so a failed send is matched in
        /// FriendshipServiceOnActionFailed, and the input is cleared at once without waiting for
        /// the server to confirm.
        /// </summary>
        private void ViewOnMessageInputSubmit(string message)
        {
            UserInfo userInfo = _itemsListViewModel.SelectedUser;
            if (userInfo == null)
            {
                ShowNotification(Friendship.SelectFriend, true, false);
                return;
            }
            switch (userInfo.Status)
            {
                case FriendshipStatus.Approved:
                    if (string.IsNullOrEmpty(message))
                    {
                        ShowNotification(Friendship.EmptyMessage, true, false);
                        return;
                    }
                    _lastAction = FriendshipAction.Chat;
                    _friendshipService.FriendChat(userInfo.Id, message);
                    _view.ClearMessageInput();
                    break;
                case FriendshipStatus.Pending:
                case FriendshipStatus.None:
                    ShowNotification(Friendship.CantChatWithStranger, true, false);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        private void ViewOnRequestPermissionChange(FriendPermissions friendPermissions)
        {
            _friendshipService.ChangeFriendshipPermission(_itemsListViewModel.SelectedUser.Id, friendPermissions);
        }

        /// <summary>
        /// The text is stored first because later refreshes, such as friend updates, search again
        /// with SearchText.
        /// </summary>
        private void ViewOnSearchInputSubmit(string text)
        {
            _itemsListViewModel.SearchText = text;
            if (string.IsNullOrEmpty(text))
            {
                RefreshUsersList(_friendshipService.AllUsers, FriendshipFilter.Default);
            }
            else if (!LocalSearch(text))
            {
                GlobalSearch(text);
            }
        }

        private void ViewOnUserClicked(UserInfo userInfo, FriendshipAction friendshipAction)
        {
            // Recorded before dispatching, so that a failure report for this action can be
            // matched, whatever branch runs.
            _lastAction = friendshipAction;
            switch (friendshipAction)
            {
                case FriendshipAction.FriendshipRequest:
                    FriendshipRequest(userInfo);
                    break;
                case FriendshipAction.ChangePermission:
                    _windowsService.TwoCheckboxDialogWindowController.Closed += FriendshipPermissionsWindowControllerOnPermissionRequestedClosed;
                    _windowsService.TwoCheckboxDialogWindowController.ShowFriendshipPermissionsChangeRequestReceivedWindow(userInfo.Nickname,
                        userInfo.IsRequestingChunksEditPermission, userInfo.IsRequestingTeleportPermission);
                    break;
                case FriendshipAction.CancelFriendship:
                    CancelFriendship(userInfo);
                    break;
                case FriendshipAction.Teleport:
                    TeleportToFriend(userInfo);
                    break;
                case FriendshipAction.Select:
                    // A row with Id -1 does not stand for a real user; clicking it starts a server
                    // search for the current search text.
                    if (userInfo.Id == -1L)
                    {
                        GlobalSearch(_itemsListViewModel.SearchText);
                    }
                    else
                    {
                        SelectUser(userInfo);
                    }
                    break;
                case FriendshipAction.FriendshipResponse:
                    FriendshipResponse(userInfo);
                    break;
                case FriendshipAction.InviteToPlay:
                    InviteToPlay(userInfo);
                    break;
                case FriendshipAction.ProcessInvitationToPlay:
                    ProcessInvitationToPlay(userInfo);
                    break;
                default:
                    throw new ArgumentOutOfRangeException("friendshipAction", friendshipAction, null);
            }
        }

        protected override void OnEscapePressed()
        {
            base.OnEscapePressed();
            // Escape raises Closed with a null user, which means no teleport target.
            OnClosed();
        }

        protected virtual void OnInviteUserSelected(UserInfo userInfo)
        {
            Action<UserInfo> handler = InviteUserSelected;
            if (handler != null)
            {
                handler(userInfo);
            }
        }

        /// <summary>
        /// The close handler is a lambda that removes itself, so it is declared as null first and
        /// can refer to itself inside its body. The selection is cleared before cancelling because
        /// the user stops being a friend.
        /// </summary>
        private void CancelFriendship(UserInfo userInfo)
        {
            _windowsService.DialogWindowController.ShowCancelFriendshipDialog();
            Action<WindowButtonType> onDialogWindowControllerClosed = null;
            onDialogWindowControllerClosed = type =>
            {
                _windowsService.DialogWindowController.Closed -= onDialogWindowControllerClosed;
                if (type == WindowButtonType.Positive)
                {
                    DeselectUser();
                    _friendshipService.CancelFriendship(userInfo.Id);
                    _view.DisableActionButtons();
                }
            };
            _windowsService.DialogWindowController.Closed += onDialogWindowControllerClosed;
        }

        /// <summary>
        /// _lastAction is set to ApproveFriendship, so a failed denial is matched in
        /// FriendshipServiceOnActionFailed and the list is rebuilt.
        /// </summary>
        private void DenyFriendship()
        {
            _view.DisableActionButtons();
            _lastAction = FriendshipAction.ApproveFriendship;
            _friendshipService.FriendshipReply(_itemsListViewModel.SelectedUser.Id, false, FriendPermissions.All);
        }

        private void DeselectUser()
        {
            SelectUser(null);
        }

        /// <summary>
        /// Rebuilds the list in the current mode. LocalSearch wins over a server search, and with
        /// no search flag all known users are shown with the default filter.
        /// </summary>
        private void FilterAndRefreshFriendsList()
        {
            if (_itemsListViewModel.Filter.HasFlagFast(FriendshipFilter.LocalSearch))
            {
                LocalSearch(_itemsListViewModel.SearchText);
            }
            else if (_itemsListViewModel.Filter.HasFlagFast(FriendshipFilter.Search))
            {
                _friendshipService.SearchUser(_itemsListViewModel.SearchText);
            }
            else
            {
                RefreshUsersList(_friendshipService.AllUsers, FriendshipFilter.Default);
            }
        }

        /// <summary>
        /// The request dialog opens with both permission checkboxes ticked; the chosen values reach
        /// FriendshipPermissionsWindowControllerOnFriendshipRequestSendClosed.
        /// </summary>
        private void FriendshipRequest(UserInfo userInfo)
        {
            _windowsService.TwoCheckboxDialogWindowController.Closed += FriendshipPermissionsWindowControllerOnFriendshipRequestSendClosed;
            _windowsService.TwoCheckboxDialogWindowController.ShowFriendshipRequestSendWindow(userInfo.Nickname,
                true, true);
        }

        /// <summary>
        /// The dialog starts from the user's current AllowsChunksEdit and AllowsTeleport values.
        /// </summary>
        private void FriendshipResponse(UserInfo userInfo)
        {
            _windowsService.TwoCheckboxDialogWindowController.Closed += FriendshipPermissionsWindowControllerOnFriendResponseClosed;
            _windowsService.TwoCheckboxDialogWindowController.ShowFriendshipRequestReceivedWindow(userInfo.Nickname,
                userInfo.AllowsChunksEdit, userInfo.AllowsTeleport);
        }

        /// <summary>
        /// The list is cleared right away; results arrive later through
        /// FriendshipServiceOnFindUserSucceeded, and a failure is matched by _lastAction being
        /// Search.
        /// </summary>
        private void GlobalSearch(string text)
        {
            _lastAction = FriendshipAction.Search;
            _view.ClearUsersList();
            _friendshipService.SearchUser(text);
        }

        /// <summary>
        /// If the friend already allows teleport, the owner is told through InviteUserSelected.
        /// Otherwise the player is asked whether to request teleport permission first.
        /// </summary>
        private void InviteToPlay(UserInfo userInfo)
        {
            _userBeingInvitedToPlay = userInfo;
            if (userInfo.AllowsTeleport)
            {
                OnInviteUserSelected(userInfo);
            }
            else
            {
                _windowsService.DialogWindowController.Closed += TeleportPermissionRequiredDialogOnClosed;
                _windowsService.DialogWindowController.ShowTeleportPermissionRequiredDialog();
            }
        }

        /// <summary>
        /// Matches nicknames without regard to case against every known user. The list is only
        /// replaced when something matches. The result is true only for more than one match: with 3
        /// matches it returns true, while 0 or 1 return false and the caller also runs a server
        /// search.
        /// </summary>
        private bool LocalSearch(string text)
        {
            Dictionary<long, UserInfo> filteredList = _friendshipService.AllUsers.Where(t => t.Value.Nickname.ToLower().Contains(text.ToLower())).ToDictionary(t => t.Key, t => t.Value);
            if (filteredList.Count > 0)
            {
                RefreshUsersList(filteredList,
                    FriendshipFilter.LocalSearch | (_itemsListViewModel.Filter & ~FriendshipFilter.LocalSearch));
            }
            return filteredList.Count > 1;
        }

        private void OnClosed(UserInfo targetUserInfo = null)
        {
            Action<UserInfo> handler = Closed;
            if (handler != null)
            {
                handler(targetUserInfo);
            }
        }

        /// <summary>
        /// Either branch clears the pending invitation in the service and rebuilds the list, so the
        /// invitation marker goes away whether or not the dialog is accepted.
        /// </summary>
        private void ProcessInvitationToPlay(UserInfo userInfo)
        {
            _userInvitingToPlay = userInfo;
            if (userInfo.AllowsTeleport)
            {
                _windowsService.DialogWindowController.Closed += InvitationToPlayRecievedDialogOnClosed;
                // A custom message from the inviting player is used when the service has one;
                // otherwise a default text is built from the nickname.
                string welcomeMessage = _friendshipService.GetInviteToPlayMessageFromPlayer(userInfo.Id) ??
                                        string.Format(Friendship.DefaultInviteToPlay, userInfo.Nickname);
                _windowsService.DialogWindowController.ShowInvitationToPlayRecievedDialog(welcomeMessage);
            }
            else
            {
                // Stored as the invite target so that TeleportPermissionRequiredDialogOnClosed
                // asks this player for teleport permission.
                _userBeingInvitedToPlay = userInfo;
                _windowsService.DialogWindowController.Closed += TeleportPermissionRequiredDialogOnClosed;
                _windowsService.DialogWindowController.ShowTeleportPermissionRequiredDialog();
            }
            _friendshipService.ResetInvitationForPlayer(userInfo);
            FilterAndRefreshFriendsList();
        }

        /// <summary>
        /// With no user, the chat model gets null messages and a null status, which clears the
        /// conversation.
        /// </summary>
        private void RefreshChat(UserInfo userInfo)
        {
            List<ChatMessage> messages = userInfo == null ? null : _friendshipService.GetChatHistory(userInfo.Id, true);
            _chatListViewModel.Initialize(messages, userInfo == null ? (FriendshipStatus?) null : userInfo.Status);
        }

        /// <summary>
        /// After the items model is rebuilt it may have no selection; the service's SelectedUserId
        /// is then reset to long.MinValue so the two stay in step before the chat and view refresh.
        /// </summary>
        private void RefreshUsersList(IDictionary<long, UserInfo> friendInfos, FriendshipFilter friendshipFilter)
        {
            _itemsListViewModel.Initialize(friendInfos, friendshipFilter);
            if (_itemsListViewModel.SelectedUser == null)
            {
                _friendshipService.SelectedUserId = long.MinValue;
            }
            RefreshChat(_itemsListViewModel.SelectedUser);
            RefreshView();
        }

        /// <summary>
        /// Each redraw also marks unread messages again, since Refresh may redraw the rows without
        /// their markers.
        /// </summary>
        private void RefreshView(bool resetUsersListPosition = true)
        {
            _view.Refresh(resetUsersListPosition, _options.EnableChat);
            UnreadMessagesCheckAndNotify();
        }

        private void SelectUser(UserInfo userInfo)
        {
            _itemsListViewModel.SelectedUser = userInfo;
            _friendshipService.SelectedUserId = userInfo == null ? long.MinValue : userInfo.Id;
            RefreshChat(userInfo);
            // The list scroll position is reset only when the selection is cleared; selecting a
            // user keeps the list where it is.
            RefreshView(userInfo == null);
        }

        /// <summary>
        /// By default, notifications use the NGUI font and are queued; most callers here pass
        /// enqueue false for feedback that should show at once.
        /// </summary>
        private void ShowNotification(string notification, bool nguiFont = true, bool enqueue = true)
        {
            _topNotificationService.ShowNotification(notification, TopNotificationSource.Friendship, enqueue: enqueue,
                nguiFont: nguiFont);
        }

        /// <summary>
        /// Checks run in this order: the friend is online or away, the player is not in a battle,
        /// the friend is on a map whose room the player may join, and the friend's server and mode
        /// are both known. Any failed check shows a notification and stops. On success, Close is
        /// called without forcing, so Closed keeps its subscribers and OnClosed then passes the
        /// friend as the teleport target.
        /// </summary>
        private void TeleportToFriend(UserInfo userInfo)
        {
            if (userInfo.IsOnline || userInfo.IsAway)
            {
                if (_friendshipService.IsInBattle)
                {
                    ShowNotification(Friendship.TeleportInBattle, true, false);
                    return;
                }
                if (userInfo.IsOnMap)
                {
                    if (!userInfo.Room.IsJoinMapPrivilegeGranted(_account.PlayerId, userInfo.Status))
                    {
                        ShowNotification(Messages.RoomNotAccessible, true, false);
                        return;
                    }
                }
                else
                {
                    ShowNotification(Friendship.UserIsntOnMap, true, false);
                    return;
                }
                if (!_configurationService.HasServer(userInfo.ServerId))
                {
                    ShowNotification(Friendship.UnableToTeleport, true, false);
                    return;
                }
                if (_configurationService.GetModeById(userInfo.ModeId) == null)
                {
                    ShowNotification(Friendship.UnableToTeleport, true, false);
                    return;
                }
                _view.DisableActionButtons();
                Close();
                OnClosed(userInfo);
            }
            else
            {
                ShowNotification(Friendship.TeleportOnlyOnlineUsers, true, false);
            }
        }

        /// <summary>
        /// Scans every known user, not only the filtered rows, so a friend may be marked even when
        /// the current filter hides them.
        /// </summary>
        private void UnreadMessagesCheckAndNotify()
        {
            foreach (UserInfo userInfo in _friendshipService.AllUsers.Values)
            {
                if (userInfo.Status == FriendshipStatus.Approved && _friendshipService.HasUnreadMessages(userInfo.Id))
                {
                    // With no selection, every friend with unread messages is marked. With a
                    // selection, every such friend except the selected user is marked.
                    if (_itemsListViewModel.SelectedUser == null || userInfo.Id != _itemsListViewModel.SelectedUser.Id)
                    {
                        _view.ShowUserNotification(userInfo.Id);
                    }
                }
            }
        }
    }
}
