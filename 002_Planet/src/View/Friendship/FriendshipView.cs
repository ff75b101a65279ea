/*
 * Drives a friendship window that has a player list with search and three filter buttons, a chat
 * pane, and a settings pane for one friend that takes the chat's place. User input becomes events
 * (filter, search, message, permission change, user action, instruction button) for a listener to
 * handle, and state comes back through SetModel and Refresh. SetModel has to run before Refresh,
 * because Refresh reads the item list model's selected user and filter to rebuild the lists, the
 * filter buttons and the permission toggles. The click handlers read and change the selected user
 * through the users list's model. Settings and chat are never shown together: opening settings
 * hides the chat scroll view and the message input, and each path that closes settings shows both
 * again.
 */
using System;
using System.Collections.Generic;
using Planet.Ads;
using Planet.Enums;
using Planet.Model.View.Friendship;
using Planet.Service.Localization;
using Planet.Tools;
using Planet.Tools.NGUIExtensions;
using Planet.View.FriendshipListItem.Friendship;
using Planet.View.Friendship.FriendshipChatItemsList;
using Planet.View.Friendship.FriendshipItemsList;
using Planet.View.UIRootInheritor;
using UnityEngine;
using Zenject;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;
using Zenjector.Module;

namespace Planet.View.Friendship
{
    /// <summary>
    /// Fields marked Specify are used in the constructor without being assigned in this class, so
    /// they must already hold their components when the constructor body runs.
    /// </summary>
    internal class FriendshipView : OffsettableView, IFriendshipView
    {
        /// <summary>
        /// The edit and teleport permission buttons each have an Icon sprite and an Outline sprite.
        /// SetThreeStatePermissionToggleValue drives those sprites and the buttons' labels to show
        /// one of three states.
        /// </summary>
        [Specify("BackgroundInner/Chat/Settings/AllowEdit")]
        private UIButtonAdv _allowEdit;

        [Specify("BackgroundInner/Chat/Settings/InviteToPlay")]
        private UIButtonAdv _inviteToPlay;

        [Specify("BackgroundInner/Chat/Settings/AllowEdit/Icon")]
        private UISprite _allowEditIcon;

        [Specify("BackgroundInner/Chat/Settings/AllowEdit/Outline")]
        private UISprite _allowEditOutline;

        [Specify("BackgroundInner/Chat/Settings/AllowTeleport")]
        private UIButtonAdv _allowTeleport;

        [Specify("BackgroundInner/Chat/Settings/AllowTeleport/Icon")]
        private UISprite _allowTeleportIcon;

        [Specify("BackgroundInner/Chat/Settings/AllowTeleport/Outline")]
        private UISprite _allowTeleportOutline;

        [Specify("BackgroundInner/BackButton")]
        private UIButtonAdv _backButton;

        [Specify] 
        private UISprite _background;

        [Specify("BackgroundInner/Chat/Settings/CancelFriendshipButton")]
        private UIButtonAdv _cancelFriendshipButton;

        /// <summary>
        /// This field and _chatScrollView point at the same path. They are two views of one list
        /// object: one for its contents and events, one for showing or hiding the scrolling chat.
        /// </summary>
        [Specify("BackgroundInner/Chat/List")] 
        private IFriendshipChatItemsList _chatList;

        [Specify("BackgroundInner/Chat/List")] 
        private UIDragScrollView _chatScrollView;

        [Specify("BackgroundInner/TopStrip/CloseButton")]
        private UIButtonAdv _closeButton;

        [Specify("BackgroundInner/Chat/Settings/OkButton")]
        private UIButtonAdv _closeSettingsButton;

        [Specify("BackgroundInner/Players/Filters/Friends")]
        private UIButtonAdv _friendsFilterButton;

        /// <summary>
        /// Maps each filter button to its FriendshipFilter value. FilterButtonOnClicked uses it to
        /// find the value to raise, and ClearFilters walks it to deselect every button.
        /// </summary>
        private readonly Dictionary<UIButtonAdv, FriendshipFilter> _filters;

        [Specify("BackgroundInner/TopStrip/Label")]
        private UILabel _label;

        /// <summary>
        /// Set only by SetModel. Refresh reads it without a null check, so SetModel must come
        /// first.
        /// </summary>
        private IFriendshipChatListViewModel _chatListViewModel;

        [Specify("BackgroundInner/Chat/Input")]
        private UIInputAdvanced _messageInput;

        [Specify("BackgroundInner/Players/Filters/Online")]
        private UIButtonAdv _onlineFilterButton;

        [Specify("BackgroundInner/Players/Filters/Pending")]
        private UIButtonAdv _pendingFilterButton;

        /// <summary>
        /// Holds the selected user and the active filter that Refresh reads. The click handlers use
        /// _usersList.Model instead, and the code treats both as the same selection.
        /// </summary>
        private IFriendshipItemsListViewModel _itemsListViewModel;

        [Specify("BackgroundInner/Players/SearchInput")]
        private UIInputAdvanced _searchInput;

        [Specify("BackgroundInner/Chat/Settings")]
        private GameObject _settings;

        [Specify("BackgroundInner/Chat/Settings/TeleportButton")]
        private UIButtonAdv _teleportButton;

        [Specify("BackgroundInner/Players/List")]
        private IFriendshipItemsList _usersList;

        public FriendshipView(
            [Resource("Prefabs/View/Friendship/Friendship", ScenePath = "UIRoot/Shared")] TestableGameObject obj,
            IUIRootInheritor uiRootInheritor,
            ILocalizationService localizationService) : base(obj, localizationService)
        {
            // Anchors the window's background to the UI root transform. GetOriginalAnchors also
            // reports this background as the one anchor to offset.
            _background.SetAnchor(uiRootInheritor.Transform);

            _closeButton.Clicked += CloseButtonOnClicked;
            _backButton.Clicked += BackButtonOnClicked;
            _usersList.Clicked += UsersListOnClicked;
            // NGUI inputs report submit and change through EventDelegate lists rather than C#
            // events, so they are added here and not with +=.
            EventDelegate.Add(_searchInput.onSubmit, SearchInputOnSubmit);
            EventDelegate.Add(_messageInput.onSubmit, MessageInputOnSubmit);
            EventDelegate.Add(_messageInput.onChange, MessageInputOnChange);
            _onlineFilterButton.Clicked += OnlineFilterButtonOnClicked;
            _pendingFilterButton.Clicked += PendingFilterButtonOnClicked;
            _friendsFilterButton.Clicked += FriendsFilterButtonOnClicked;
            _cancelFriendshipButton.Clicked += CancelFriendshipButtonOnClicked;
            _teleportButton.Clicked += TeleportButtonOnClicked;
            _allowEdit.Clicked += AllowEditOnClicked;
            _allowTeleport.Clicked += AllowTeleportOnClicked;
            _closeSettingsButton.Clicked += CloseSettingsButtonOnClicked;
            _inviteToPlay.Clicked += InviteToPlayOnClicked;

            // Starts in chat mode: settings hidden, chat list and message input shown. Refresh and
            // the close handlers restore this same trio.
            _settings.SetActive(false);
            _chatScrollView.gameObject.SetActive(true);
            _messageInput.gameObject.SetActive(true);

            // Built after the handlers are attached. No handler runs during construction, so the
            // lookup is ready before any click arrives.
            _filters = new Dictionary<UIButtonAdv, FriendshipFilter>
            {
                {_friendsFilterButton, FriendshipFilter.Friends},
                {_onlineFilterButton, FriendshipFilter.OnlineOrAway},
                {_pendingFilterButton, FriendshipFilter.Pending}
            };

            _chatList.InstructionButtonClicked += ChatListOnInstructionButtonClicked;

            // Runs last, after every button and input is wired, because it recolors many of those
            // components.
            ChangeInterfaceDesign();
        }

        /// <summary>
        /// FilterButtonClicked carries the filter of the button that was clicked. It is raised even
        /// when the click deselected that button.
        /// </summary>
        public event Action<FriendshipFilter> FilterButtonClicked;

        public event Action<bool> InstructionButtonClicked;

        public event Action<string> MessageInputSubmit;

        /// <summary>
        /// RequestPermissionChange carries only the permission flags that OnRequestPermissionChange
        /// finds changed. If no handler is attached, nothing is computed.
        /// </summary>
        public event Action<FriendPermissions> RequestPermissionChange;

        public event Action<string> SearchInputSubmit;

        public event Action<UserInfo, FriendshipAction> UserClicked;

        public void AddLastChatMessage()
        {
            _chatList.AddLastChatMessage();
        }

        public void ClearMessageInput()
        {
            _messageInput.Value = string.Empty;
        }

        public void ClearUsersList()
        {
            _usersList.Clear();
        }

        /// <summary>
        /// Turns off the action buttons in the users list and the instruction buttons in the chat
        /// list together.
        /// </summary>
        public void DisableActionButtons()
        {
            _usersList.DisableActionButtons();
            _chatList.DisableInstructions();
        }

        public void SelectInput()
        {
            _messageInput.Select(true);
        }

        /// <summary>
        /// The chat input's limit is the message length and the search input's limit is the player
        /// name length. Each is passed straight to the input's characterLimit.
        /// </summary>
        public void SetInputLengthRestrictions(int maxMessageLength, int maxPlayerNameLength)
        {
            _messageInput.characterLimit = maxMessageLength;
            _searchInput.characterLimit = maxPlayerNameLength;
        }

        public void SetModel(
            IFriendshipItemsListViewModel itemsListViewModel,
            IFriendshipChatListViewModel chatListViewModel)
        {
            _itemsListViewModel = itemsListViewModel;
            _chatListViewModel = chatListViewModel;
        }

        /// <summary>
        /// Rebuilds the window from the models. With no selected user it returns to chat mode. If
        /// settings are open, it takes each toggle from the model: a sent request shows Pending,
        /// otherwise the allow flag picks Checked or Unchecked. The users list is reset only when
        /// initializeUsersList is true, and the chat list is always reset.
        /// </summary>
        public void Refresh(bool initializeUsersList, bool chatEnabled)
        {
            if (_itemsListViewModel.SelectedUser == null)
            {
                _settings.SetActive(false);
                _chatScrollView.gameObject.SetActive(true);
                _messageInput.gameObject.SetActive(true);
            }
            else if (_settings.activeSelf)
            {
                // A sent request wins over the current allowance. For example, AllowsChunksEdit
                // true with IsEditChunksPermissionRequestSent true still shows Pending.
                SetThreeStatePermissionToggleValue(
                    PermissionToggleName.EditPermission,
                    _itemsListViewModel.SelectedUser.IsEditChunksPermissionRequestSent
                        ? ThreeStatePermissionToggleValue.Pending
                        : _itemsListViewModel.SelectedUser.AllowsChunksEdit
                            ? ThreeStatePermissionToggleValue.Checked
                            : ThreeStatePermissionToggleValue.Unchecked);

                SetThreeStatePermissionToggleValue(
                    PermissionToggleName.TeleportPermission,
                    _itemsListViewModel.SelectedUser.IsTeleportPermissionRequestSent
                        ? ThreeStatePermissionToggleValue.Pending
                        : _itemsListViewModel.SelectedUser.AllowsTeleport
                            ? ThreeStatePermissionToggleValue.Checked
                            : ThreeStatePermissionToggleValue.Unchecked);

                _usersList.SelectUser(_itemsListViewModel.SelectedUser.Id);
            }

            // Each filter button is selected when its flag is set in the model's filter, so
            // several buttons can show as selected if the filter combines flags.
            _onlineFilterButton.SetSelectedState(_itemsListViewModel.Filter.HasFlagFast(FriendshipFilter.OnlineOrAway));
            _friendsFilterButton.SetSelectedState(_itemsListViewModel.Filter.HasFlagFast(FriendshipFilter.Friends));
            _pendingFilterButton.SetSelectedState(_itemsListViewModel.Filter.HasFlagFast(FriendshipFilter.Pending));

            if (initializeUsersList)
            {
                _usersList.SetModel(_itemsListViewModel, true);
            }

            // The chat list is reset after the users list, and SelectUser runs last, so the
            // selected user's list item exists when SelectUser looks for it by id.
            _chatList.SetModel(_chatListViewModel, true, chatEnabled);

            if (_itemsListViewModel.SelectedUser != null)
            {
                SelectUser(_itemsListViewModel.SelectedUser, chatEnabled);
            }
        }

        public void ShowUserNotification(long userId)
        {
            _usersList.ShowUserNotification(userId);
        }

        /// <summary>
        /// Clears the search text and deselects every filter button before the base view closes, so
        /// the window reopens with no filter shown.
        /// </summary>
        public override void Close()
        {
            _searchInput.ClearInput();
            ClearFilters();
            base.Close();
        }

        /// <summary>
        /// Runs only when Constants.IsAlternativeDesign is set, and otherwise leaves the prefab's
        /// colors as they are. It applies gradients and colors to the backgrounds, the top strip,
        /// the label and the buttons.
        /// </summary>
        private void ChangeInterfaceDesign()
        {
            if (!Constants.IsAlternativeDesign) return;
            var screenBackground =
                _background.cachedTransform.Find("BackgroundInner").GetComponent<UISprite>();
            screenBackground.applyGradient = true;
            screenBackground.gradientTop = new Color32(94, 214, 245, 255);
            screenBackground.gradientBottom = new Color32(78, 140, 190, 255);
            // The top strip sprite is found as the parent of the title label rather than through
            // its own field.
            var topStripBackground = _label.cachedTransform.parent
                .GetComponent<UISprite>();
            topStripBackground.applyGradient = true;
            topStripBackground.gradientTop = new Color32(61, 124, 178, 255);
            topStripBackground.gradientBottom = new Color32(48, 57, 84, 255);
            topStripBackground.color = Color.white;
            _label.color = new Color32(0, 0, 0, 150);
            // The chained assignment gives the close button's default color and its background
            // sprite the same value.
            _closeButton.defaultColor = _closeButton.Background.color = new Color32(150, 180, 255, 255);
            _searchInput.Background.color = new Color32(153, 202, 255, 255);
            _onlineFilterButton.UnselectedColor =
                _friendsFilterButton.UnselectedColor =
                    _pendingFilterButton.UnselectedColor = new Color32(120, 176, 200, 255);
            _onlineFilterButton.SelectedColor =
                _friendsFilterButton.SelectedColor =
                    _pendingFilterButton.SelectedColor = new Color32(61, 88, 100, 255);

            // The users list, chat list and settings backgrounds, plus the message input
            // background, all get the same gradient in the loop below.
            var list = _usersList.Obj.Transform.Transform.GetComponent<UISprite>();
            var chat = _chatList.Obj.Transform.Transform.GetComponent<UISprite>();
            var settings = _settings.transform.Find("Background").GetComponent<UISprite>();

            foreach (var sprite in new[] {list, chat, settings, _messageInput.Background})
            {
                sprite.applyGradient = true;
                sprite.gradientTop = new Color32(150, 222, 255, 255);
                sprite.gradientBottom = new Color32(75, 113, 171, 255);
            }

            foreach (var button in new[]
                {_backButton, _closeSettingsButton, _allowEdit, _cancelFriendshipButton, _teleportButton, _allowTeleport})
            {
                button.defaultColor = new Color32(97, 208, 255, 255);
            }
        }

        /// <summary>
        /// Does nothing without a selected user or while an edit request is already marked sent.
        /// Otherwise it marks the request sent and shows Unchecked if edit is already allowed or
        /// Pending if it is not, then raises the permission change.
        /// </summary>
        private void AllowEditOnClicked()
        {
            if (_usersList.Model.SelectedUser == null) return;

            if (_usersList.Model.SelectedUser.IsEditChunksPermissionRequestSent) return;

            // The flag is set before OnRequestPermissionChange runs, because that method compares
            // it against AllowsChunksEdit to decide which permission to send.
            _usersList.Model.SelectedUser.IsEditChunksPermissionRequestSent = true;

            SetThreeStatePermissionToggleValue(
                PermissionToggleName.EditPermission,
                _usersList.Model.SelectedUser.AllowsChunksEdit
                    ? ThreeStatePermissionToggleValue.Unchecked
                    : ThreeStatePermissionToggleValue.Pending);

            OnRequestPermissionChange();
        }

        /// <summary>
        /// Works the same way as AllowEditOnClicked, for the teleport permission and its request
        /// flag.
        /// </summary>
        private void AllowTeleportOnClicked()
        {
            if (_usersList.Model.SelectedUser == null) return;

            if (_usersList.Model.SelectedUser.IsTeleportPermissionRequestSent) return;

            _usersList.Model.SelectedUser.IsTeleportPermissionRequestSent = true;

            SetThreeStatePermissionToggleValue(
                PermissionToggleName.TeleportPermission,
                _usersList.Model.SelectedUser.AllowsTeleport
                    ? ThreeStatePermissionToggleValue.Unchecked
                    : ThreeStatePermissionToggleValue.Pending);

            OnRequestPermissionChange();
        }

        /// <summary>
        /// The back and close buttons both go through OnEscapePressed, so both behave like the
        /// escape key.
        /// </summary>
        private void BackButtonOnClicked()
        {
            OnEscapePressed();
        }

        private void InviteToPlayOnClicked()
        {
            OnUserClicked(_usersList.Model.SelectedUser, FriendshipAction.InviteToPlay);
        }

        /// <summary>
        /// Cancel, teleport and close-settings forward the selected user with their action. Without
        /// a selection they log an error and raise nothing.
        /// </summary>
        private void CancelFriendshipButtonOnClicked()
        {
            if (_usersList.Model.SelectedUser != null)
            {
                OnUserClicked(_usersList.Model.SelectedUser, FriendshipAction.CancelFriendship);
            }
            else
            {
                SLogger.LogError(SLogger.LogComponents.Friendship,
                    "Trying Cancel Friendship to unselected user!", false);
            }
        }

        private void ChatListOnInstructionButtonClicked(bool isMarkButton)
        {
            OnInstructionButtonClicked(isMarkButton);
        }

        private void CloseButtonOnClicked()
        {
            OnEscapePressed();
        }

        /// <summary>
        /// Returns to chat mode, then raises Select for the selected user so the listener can load
        /// that user's chat.
        /// </summary>
        private void CloseSettingsButtonOnClicked()
        {
            _settings.SetActive(false);
            _chatScrollView.gameObject.SetActive(true);
            _messageInput.gameObject.SetActive(true);
            if (_usersList.Model.SelectedUser != null)
            {
                OnUserClicked(_usersList.Model.SelectedUser, FriendshipAction.Select);
            }
            else
            {
                SLogger.LogError(SLogger.LogComponents.Friendship,
                    "Trying load chat on unselected user!", false);
            }
        }

        private void FriendsFilterButtonOnClicked()
        {
            FilterButtonOnClicked(_friendsFilterButton);
        }
        
        /// <summary>
        /// Ignores offsetDirection and always returns just the background, marked with true.
        /// </summary>
        protected override List<OriginalAnchor> GetOriginalAnchors(OffsetDirection offsetDirection)
        {
            return new List<OriginalAnchor>
            {
                new OriginalAnchor(_background, true)
            };
        }

        private void OnlineFilterButtonOnClicked()
        {
            FilterButtonOnClicked(_onlineFilterButton);
        }

        private void PendingFilterButtonOnClicked()
        {
            FilterButtonOnClicked(_pendingFilterButton);
        }

        private void TeleportButtonOnClicked()
        {
            if (_usersList.Model.SelectedUser != null)
            {
                OnUserClicked(_usersList.Model.SelectedUser, FriendshipAction.Teleport);
            }
            else
            {
                SLogger.LogError(SLogger.LogComponents.Friendship, "Trying teleport to unselected user!", false);
            }
        }

        /// <summary>
        /// Permission labels are also rewritten by SetThreeStatePermissionToggleValue, which swaps
        /// in request-sent text while a toggle is Pending.
        /// </summary>
        protected override void UpdateLocalization()
        {
            _label.text = LangResources.Friendship.WindowName;

            _onlineFilterButton.Label.text = LangResources.Friendship.OnlineFilter;
            _pendingFilterButton.Label.text = LangResources.Friendship.PendingFilter;
            _friendsFilterButton.Label.text = LangResources.Friendship.FriendsFilter;

            _messageInput.defaultText = LangResources.Friendship.EnterMessage;
            _searchInput.SetDefaultText(LangResources.Friendship.EnterNickname);

            _closeSettingsButton.Label.text = LangResources.Windows.Close;

            _teleportButton.Label.text = LangResources.Common.Teleport;
            _cancelFriendshipButton.Label.text = LangResources.Friendship.CancelFriendship;
            _allowEdit.Label.text = LangResources.Friendship.AllowEditPermission;
            _allowTeleport.Label.text = LangResources.Friendship.AllowTeleportPermission;
            _inviteToPlay.Label.text = LangResources.Friendship.InviteToPlay;
        }

        /// <summary>
        /// For Options, a pending permission request comes first, then a pending invitation to
        /// play. Only when neither applies is the user selected and handled by status. Approved
        /// opens settings, Pending asks whether to accept the friendship, and None sends a
        /// friendship request. Any other action clears the selection and returns to chat mode
        /// before it is forwarded.
        /// </summary>
        private void UsersListOnClicked(UserInfo userInfo, FriendshipAction friendshipAction)
        {
            if (friendshipAction == FriendshipAction.Options)
            {
                if (userInfo.IsRequestingPermissions)
                {
                    OnUserClicked(userInfo, FriendshipAction.ChangePermission);
                }
                else if (userInfo.IsInvitingToPlay)
                {
                    OnUserClicked(userInfo, FriendshipAction.ProcessInvitationToPlay);
                }
                else
                {
                    // Selection is stored before the switch, so the toggle code below and the
                    // settings button handlers read this user.
                    _usersList.Model.SelectedUser = userInfo;
                    switch (userInfo.Status)
                    {
                        case FriendshipStatus.Approved:
                            // Opening settings hides the chat list and the message input, because
                            // the settings pane takes their place.
                            _settings.SetActive(true);
                            _chatScrollView.gameObject.SetActive(false);
                            _messageInput.gameObject.SetActive(false);
                            SetThreeStatePermissionToggleValue(
                                PermissionToggleName.EditPermission,
                                _usersList.Model.SelectedUser.IsEditChunksPermissionRequestSent
                                    ? ThreeStatePermissionToggleValue.Pending
                                    : _usersList.Model.SelectedUser.AllowsChunksEdit
                                        ? ThreeStatePermissionToggleValue.Checked
                                        : ThreeStatePermissionToggleValue.Unchecked);
                            SetThreeStatePermissionToggleValue(
                                PermissionToggleName.TeleportPermission,
                                _usersList.Model.SelectedUser.IsTeleportPermissionRequestSent
                                    ? ThreeStatePermissionToggleValue.Pending
                                    : _usersList.Model.SelectedUser.AllowsTeleport
                                        ? ThreeStatePermissionToggleValue.Checked
                                        : ThreeStatePermissionToggleValue.Unchecked);
                            break;
                        case FriendshipStatus.Pending:
                            // вызвано нажатие на окошко с заявкой на добавление в друзья
                            // значит вызов окна со спросом ДОБАВИТЬ ЕГО В ДРУЗЬЯ (Да/Нет)
                            OnUserClicked(userInfo, FriendshipAction.FriendshipResponse);
                            break;
                        case FriendshipStatus.None:
                            OnUserClicked(userInfo, FriendshipAction.FriendshipRequest);
                            break;
                    }
                }
            }
            else
            {
                _settings.SetActive(false);
                _chatScrollView.gameObject.SetActive(true);
                _messageInput.gameObject.SetActive(true);
                // The selection is cleared before the event is raised, so the listener sees no
                // selected user while it handles this action.
                _usersList.Model.SelectedUser = null;
                OnUserClicked(userInfo, friendshipAction);
            }
        }

        /// <summary>
        /// Deselects only the buttons that are selected. It raises no events, so the model's filter
        /// is left alone.
        /// </summary>
        private void ClearFilters()
        {
            foreach (var filter in _filters)
            {
                if (filter.Key.IsSelected)
                {
                    filter.Key.SetSelectedState(false);
                }
            }
        }

        /// <summary>
        /// Clicking an unselected button clears the others first and then selects it, so at most
        /// one button is lit. Clicking the selected button only deselects it. Either way, that
        /// button's filter value is raised.
        /// </summary>
        private void FilterButtonOnClicked(UIButtonAdv button)
        {
            if (!button.IsSelected) ClearFilters();
            button.SetSelectedState(!button.IsSelected);
            OnFilterButtonClicked(_filters[button]);
        }

        /// <summary>
        /// Enter in the input puts a newline into the value. Submitting at once lets
        /// MessageInputOnSubmit strip it, which gives single-line messages.
        /// </summary>
        private void MessageInputOnChange()
        {
            // Чтобы подчистить введённый текст от символов перехода на следующую строку
            if (_messageInput.value.Contains(System.Environment.NewLine))
            {
                _messageInput.SubmitInput();
            }
        }

        private void MessageInputOnSubmit()
        {
            // Trims surrounding whitespace and removes every Environment.NewLine sequence, and
            // writes the result back to the input before raising it. The message is raised even if
            // it ends up empty.
            _messageInput.value = _messageInput.value.Trim().Replace(System.Environment.NewLine, string.Empty);
            OnMessageInputSubmit(_messageInput.value);
        }

        private void OnFilterButtonClicked(FriendshipFilter filter)
        {
            FilterButtonClicked?.Invoke(filter);
        }

        private void OnInstructionButtonClicked(bool isMarkButton)
        {
            InstructionButtonClicked?.Invoke(isMarkButton);
        }

        private void OnMessageInputSubmit(string message)
        {
            MessageInputSubmit?.Invoke(message);
        }

        /// <summary>
        /// Adds a flag for each permission whose allow value differs from its request-sent flag.
        /// For example, edit not allowed with its request just marked sent differs, so
        /// AllowChunkEdit is added; teleport not allowed with no request is equal, so teleport is
        /// left out.
        /// </summary>
        private void OnRequestPermissionChange()
        {
            if (RequestPermissionChange == null) return;
            var permissionsToChange = FriendPermissions.None;
            if (_usersList.Model.SelectedUser.AllowsChunksEdit !=
                _usersList.Model.SelectedUser.IsEditChunksPermissionRequestSent)
            {
                permissionsToChange |= FriendPermissions.AllowChunkEdit;
            }
            if (_usersList.Model.SelectedUser.AllowsTeleport !=
                _usersList.Model.SelectedUser.IsTeleportPermissionRequestSent)
            {
                permissionsToChange |= FriendPermissions.AllowTeleport;
            }
            RequestPermissionChange(permissionsToChange);
        }

        private void OnSearchInputSubmit(string value)
        {
            SearchInputSubmit?.Invoke(value);
        }

        private void OnUserClicked(UserInfo info, FriendshipAction friendshipAction)
        {
            UserClicked?.Invoke(info, friendshipAction);
        }

        /// <summary>
        /// A non-empty trimmed search term becomes the input's placeholder text. Filters are
        /// cleared and the value is raised even when it is empty.
        /// </summary>
        private void SearchInputOnSubmit()
        {
            var value = _searchInput.value.Trim();
            if (!string.IsNullOrEmpty(value))
                _searchInput.defaultText = value;
            ClearFilters();
            OnSearchInputSubmit(value);
        }

        /// <summary>
        /// If the users list has no item for the user's id, it logs an error and returns, leaving
        /// the message input and instructions as they were. Otherwise chat input is active only for
        /// approved friends and only when chat is enabled.
        /// </summary>
        private void SelectUser(UserInfo selectedUser, bool chatEnabled)
        {
            var result = _usersList.SelectUser(selectedUser.Id);

            if (!result)
            {
                SLogger.LogError(SLogger.LogComponents.Friendship,
                    "No corresponding ListItem found for provided userId in SelectUser method. This shouldn't happen.",
                    false);
                return;
            }

            _messageInput.Active = selectedUser.Status == FriendshipStatus.Approved && chatEnabled;

            // Instructions are turned off once an action was done on the selected item or approval
            // of this user has started.
            if (_usersList.WasActionPerformedOnSelectedItem || selectedUser.IsApproveStarted)
            {
                _chatList.DisableInstructions();
            }
        }

        private enum PermissionToggleName
        {
            EditPermission,
            TeleportPermission
        }

        private enum ThreeStatePermissionToggleValue
        {
            Unchecked,
            Checked,
            Pending
        }

        /// <summary>
        /// Edit uses the edit icon and outline, and any other name uses the teleport ones. The
        /// button's label is reset to its base text on every call, so request-sent text stays only
        /// while the state is Pending. Unchecked hides the icon, Checked shows it, and Pending
        /// hides it and switches the outline to an hourglass sprite.
        /// </summary>
        private void SetThreeStatePermissionToggleValue(
            PermissionToggleName permissionToggleName,
            ThreeStatePermissionToggleValue value)
        {
            var icon = _allowTeleportIcon;
            var outline = _allowTeleportOutline;

            if (permissionToggleName != PermissionToggleName.TeleportPermission)
            {
                icon = _allowEditIcon;
                outline = _allowEditOutline;
                _allowEdit.Label.text = LangResources.Friendship.AllowEditPermission;
            }
            else
            {
                _allowTeleport.Label.text = LangResources.Friendship.AllowTeleportPermission;
            }

            switch (value)
            {
                case ThreeStatePermissionToggleValue.Unchecked:
                    icon.enabled = false;
                    outline.spriteName = "Friendship/Mark";
                    break;
                case ThreeStatePermissionToggleValue.Checked:
                    icon.enabled = true;
                    outline.spriteName = "Friendship/Mark";
                    break;
                case ThreeStatePermissionToggleValue.Pending:
                    icon.enabled = false;
                    outline.spriteName = "Friendship/HourGlass";
                    if (permissionToggleName == PermissionToggleName.TeleportPermission)
                    {
                        _allowTeleport.Label.text = LangResources.Friendship.TeleportPermissionRequestSent;
                    }
                    else
                    {
                        _allowEdit.Label.text = LangResources.Friendship.EditPermissionRequestSent;
                    }

                    break;
                default:
                    // Any value outside the three defined states throws, so new states must be
                    // added to this switch.
                    throw new ArgumentOutOfRangeException(nameof(value), value, null);
            }
        }
    }
}
