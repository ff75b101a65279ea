/*
 * Coordinates the main menu's secondary windows: store, options, help, tips, daily bonus,
 * single-player setup, owned rooms and friendship. It turns friendship-service events and
 * top-notification clicks into notifications or opened windows. Each window controller except the
 * main menu is created by the factory on first use and then cached in a field. Windows report back
 * through Closed events. The matching handler unsubscribes itself and, on a positive result,
 * raises one of the three public events, which ask the caller to start a multiplayer game, start a
 * single-player game or teleport to a friend.
 */
using System;
using Zenjector.Interface;
using Planet.Enums;
using Planet.Controller.MainMenu.SinglePlayer;
using Planet.Controller.Store;
using Planet.Controller.Shared.Options;
using Zenjector;
using Planet.Controller.OnlineHelp;
using UnityEngine;
using Planet.Controller.Shared.Windows.DailyBonusWindow;
using Planet.Controller.Shared.ControlsHelp;
using Planet.Model.View.Friendship;
using Planet.Service.Friendship;
using Planet.Service.TopNotification;
using System.Linq;
using static Planet.Enums.LangResources;
using Planet.Enums.Store;
using Planet.Enums.View;
using Planet.Tools;
using protocol;
using Planet.Controller.Friendship;
using Planet.Service.Options;
using Planet.Service.Configuration;
using Planet.Controller.MainMenu.Tips;
using Planet.Controller.ProgressBar;
using Planet.Controller.OwnedRooms;
using Planet.Model.View.GameConfiguration;
using Planet.Scripts.Enums.View;
using Planet.Service.ModalWindowsService;
using Planet.Service.Notification;
using Planet.Service.Tools;
using Planet.View.MainMenu.MainMenuView;


namespace Planet.Controller
{
    /// <summary>
    /// Holds the lazily created controllers, a counter and timestamp for the hidden FPS-press
    /// gesture, and a flag for the first friend-list update.
    /// </summary>
    public class ViewControllerManager : IViewControllerManager
    {
        public IMainMenuController MainMenuController { get; }

        public event Action<GameConfigurationMode, pRoom> StartMultiplayerGameSelected;
        public event Action<GameType> StartSingleplayerGameSelected;
        public event Action<UserInfo> TeleportToFriendSelected;

        private readonly IConfigurationService _configurationService;
        private readonly IFirebaseNotificationService _firebaseNotificationService;
        private readonly IFriendshipService _friendshipService;
        private readonly IProgressBarController _progressBarController;
        private readonly IToolsService _toolsService;
        private readonly ITopNotificationService _topNotificationService;
        private readonly IViewControllerFactory _viewControllerFactory;
        private readonly IWindowsService _windowsService;

        /// <summary>
        /// Counts consecutive FPS-option toggles whose gaps are each under 0.5 seconds; see
        /// OptionsServiceOnChangeEnableFPS.
        /// </summary>
        private int _fpsPressedCounter;
        private float _lastTimeToEnableFPSPressed;

        /// <summary>
        /// True until the first FriendListUpdated event is handled. CloseMainMenuToChangeServer
        /// sets it again, so the startup friend handling runs once per server.
        /// </summary>
        private bool _initialFriendListUpdate = true;

        /// <summary>
        /// Backing fields for the lazy properties near the end of the class. Null means the
        /// controller has not been created yet, or, for the single-player controller, that it was
        /// released.
        /// </summary>
        private IDailyBonusWindowController _dailyBonusWindowController;
        private IStoreController _storeController;
        private IOptionsController _optionsController;
        private ISingleplayerController _singleplayerController;
        private IOnlineHelpController _onlineHelpController;
        private IControlsHelpController _controlsHelpController;
        private IFriendshipController _friendshipController;
        private ITipsController _tipsController;
        private IOwnedRoomsController _ownedRoomsController;

        /// <summary>
        /// Stores the services and subscribes to the escape key, the friendship events,
        /// notification clicks and the FPS option toggle. It subscribes to each once and never
        /// unsubscribes.
        /// </summary>
        public ViewControllerManager(IViewControllerFactory viewControllerFactory,
                                     IOptionsService optionsService,
                                     IMainMenuController mainMenuController,
                                     IConfigurationService configurationService,
                                     ITopNotificationService topNotificationService,
                                     IFriendshipService friendshipService,
                                     IFirebaseNotificationService firebaseNotificationService,
                                     IToolsService toolsService,
                                     IWindowsService windowsService,
                                     IProgressBarController progressBarController)
        {
            _windowsService = windowsService;
            _toolsService = toolsService;
            _firebaseNotificationService = firebaseNotificationService;
            _friendshipService = friendshipService;
            _configurationService = configurationService;
            _viewControllerFactory = viewControllerFactory;
            _progressBarController = progressBarController;
            _topNotificationService = topNotificationService;
            _topNotificationService.SetNotificationsLevel(NotificationLevel.Default);
            MainMenuController = mainMenuController;
            MainMenuController.EscapePressed += MainMenuControllerOnEscapePressed;

            // long.MinValue means no specific friend, so clicking this notification carries no
            // user id. The last argument also lights the friendship button badge.
            if (_friendshipService.HasAnyUnreadMessages)
            {
                ShowTopNotification(Planet.Enums.LangResources.Friendship.UnreadMessages, long.MinValue, true, true, true);
            }
            SubscribeToFriendshipEvents();
            optionsService.ChangeEnableFPS += OptionsServiceOnChangeEnableFPS;
        }

        /// <summary>
        /// Re-arming the flag lets the next friend-list update repeat the startup check for a
        /// Firebase sender and pending requests.
        /// </summary>
        public void CloseMainMenuToChangeServer()
        {
            MainMenuController.CloseToChangeServer();
            _initialFriendListUpdate = true;
        }

        /// <summary>
        /// Detaches the close handler, so closing the single-player window afterwards no longer
        /// raises StartSingleplayerGameSelected. The controller itself is kept.
        /// </summary>
        public void ProcessConnectionLost()
        {
            if (_singleplayerController != null)
            {
                _singleplayerController.Closed -= SingleplayerControllerOnClosed;
            }
        }

        /// <summary>
        /// Uses the fields rather than the lazy properties, so it clears the game type only on
        /// controllers that already exist and never creates one just to reset it.
        /// </summary>
        public void Reset()
        {
            if (_storeController != null)
            {
                _storeController.SetGameType(null);
            }

            if (_optionsController != null)
            {
                _optionsController.SetCurrentGameType(null);
            }
        }

        /// <summary>
        /// After release the field is nulled, so the next SingleplayerController access asks the
        /// factory for a fresh instance.
        /// </summary>
        public void ClearAndRelease()
        {
            MainMenuController.Clear();

            if (_singleplayerController != null)
            {
                _viewControllerFactory.Release(_singleplayerController);
                _singleplayerController = null;
            }
        }

        public void ShopInAppStore(bool quitFromStore = true)
        {
            StoreController.ShowInAppStore(quitFromStore);
        }

        public void ShowAndPurchaseProductType(ClientProductType productType)
        {
            StoreController.ShowAndPurchaseProductType(productType);
        }

        public void ShowControlsHelp()
        {
            MainMenuController.FadeBackground();
            ControlsHelpController.ShowView();
        }

        public void ShowDailyBonusWindow()
        {
            DailyBonusWindowController.Show();
        }

        /// <summary>
        /// Handlers are added on every call and removed in FriendshipControllerOnClosed. Opening
        /// the window also clears the friendship button badge. long.MinValue is the default meaning
        /// no user to focus.
        /// </summary>
        public void ShowFriendshipWindow(long userId = long.MinValue)
        {
            FriendshipController.Show(userId);
            FriendshipController.Closed += FriendshipControllerOnClosed;
            FriendshipController.InviteUserSelected += FriendshipControllerOnInviteUserSelected;
            MainMenuController.SetFriendshipButtonNotificationState(false);
        }

        /// <summary>
        /// A non-null user on close means a teleport to that friend was chosen. Null means the
        /// window was just closed.
        /// </summary>
        private void FriendshipControllerOnClosed(UserInfo userInfo)
        {
            FriendshipController.Closed -= FriendshipControllerOnClosed;
            FriendshipController.InviteUserSelected -= FriendshipControllerOnInviteUserSelected;
            if (userInfo == null)
            {
                return;
            }
            OnTeleportToFriendSelected(userInfo);
        }

        /// <summary>
        /// Invites are not handled from the menu; the user is only told they must be on the map.
        /// </summary>
        private void FriendshipControllerOnInviteUserSelected(UserInfo userInfo)
        {
            _windowsService.MessageWindowController.ShowYouNeedToBeOnMapMessage();
        }

        private void MainMenuControllerOnEscapePressed()
        {
            _windowsService.DialogWindowController.ShowQuitGameDialog();
            _windowsService.DialogWindowController.Closed += QuitGameDialogOnClosed;
        }

        /// <summary>
        /// Only Positive and Negative are expected from the quit dialog. Positive quits the
        /// application and any other value throws.
        /// </summary>
        private void QuitGameDialogOnClosed(WindowButtonType windowButtonType)
        {
            _windowsService.DialogWindowController.Closed -= QuitGameDialogOnClosed;
            switch (windowButtonType)
            {
                case WindowButtonType.Positive:
                    Application.Quit();
                    break;
                case WindowButtonType.Negative:
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(windowButtonType));
            }
        }

        /// <summary>
        /// Hidden gesture, ignored while the player is on the map. A gap of 0.5 s or more resets
        /// the counter before it counts the current press. Presses at 1.0, 1.3, 1.6, 1.9, 2.2 and
        /// 2.5 s reach 6 and fire. A press at 3.2 s after one at 2.5 s starts again at 1.
        /// </summary>
        private void OptionsServiceOnChangeEnableFPS()
        {
            if (_toolsService.ApplicationStateManager.PlayerOnMap)
            {
                return;
            }

            if (Time.time - _lastTimeToEnableFPSPressed >= 0.5f)
            {
                _fpsPressedCounter = 0;
            }

            _fpsPressedCounter++;
            _lastTimeToEnableFPSPressed = Time.time;
            if (_fpsPressedCounter < 6)
            {
                return;
            }

            // On the sixth press the counter resets. If the debug flag is already on it is turned
            // off and the change-server button is refreshed. Otherwise a password dialog is shown.
            _fpsPressedCounter = 0;
            if (DeviceInfo.IsDebugBuild)
            {
                DeviceInfo.IsDebugBuild = false;
                var view = (MainMenuView) MainMenuController.View;
                view.SetChangeServerButtonStateByDebugBuild();
            }
            else
            {
                _windowsService.InputWindowController.ShowDevelopPasswordDialog();
                _windowsService.InputWindowController.Closed += DevelopPasswordInputOnClosed;
            }
        }

        /// <summary>
        /// The handler unsubscribes first, so each dialog gives exactly one callback. Only a
        /// positive button with an entered password whose MD5 hex matches the stored hash turns the
        /// flag on, refreshes the button and closes the menu to change server.
        /// </summary>
        private void DevelopPasswordInputOnClosed(WindowButtonType windowButtonType, string password)
        {
            _windowsService.InputWindowController.Closed -= DevelopPasswordInputOnClosed;
            if (windowButtonType == WindowButtonType.Positive && password.GenerateMD5() == "C8B87A65681F0EA7B3369A38A8006465")
            {
                DeviceInfo.IsDebugBuild = true;
                var mainMenuView = (MainMenuView) MainMenuController.View;
                mainMenuView.SetChangeServerButtonStateByDebugBuild();
                CloseMainMenuToChangeServer();
            }
        }

        public void ShowGlobalProductStore()
        {
            StoreController.ShowGlobalProductStore();
        }

        public void ShowOnlineHelp()
        {
            MainMenuController.FadeBackground();
            OnlineHelpController.ShowView();
        }

        public void ShowOptionsWindow(bool inGame)
        {
            MainMenuController.FadeBackground();
            OptionsController.Show(inGame);
        }

        /// <summary>
        /// Fades the menu background first, as the other overlay windows do, then opens options
        /// scrolled to the given item.
        /// </summary>
        public void ShowOptionsWindowAndHighlightItem(OptionsItemType itemType, bool inGame = false)
        {
            MainMenuController.FadeBackground();
            OptionsController.ShowAndHighlightItem(itemType);
        }

        /// <summary>
        /// Returns early if the window is already shown, which also stops a second Closed
        /// subscription. Passing true restores the last view state and refreshes likes instead of
        /// opening a fresh view.
        /// </summary>
        public void ShowOwnedRoomsWindow(bool saveViewCurrentState = false)
        {
            if (OwnedRoomsController.IsShown)
            {
                return;
            }

            if (saveViewCurrentState)
            {
                OwnedRoomsController.ShowLastStateAndRefreshLikes();
            }
            else
            {
                OwnedRoomsController.ShowView();
            }
            OwnedRoomsController.Closed += OwnedRoomsControllerOnClosed;
        }

        /// <summary>
        /// A chosen room starts a multiplayer game only if the main menu's selected item is an
        /// OwnedRooms mode. Otherwise the mismatch is logged and nothing starts. A null room means
        /// the window was simply closed.
        /// </summary>
        private void OwnedRoomsControllerOnClosed(pRoom room)
        {
            OwnedRoomsController.Closed -= OwnedRoomsControllerOnClosed;
            if (room == null)
            {
                return;
            }
            if (MainMenuController.SelectedItem == null)
            {
                SLogger.LogError(SLogger.LogComponents.GameConfiguration, "_selectedItem == null in OwnedRoomsControllerOnClosed");
                return;
            }
            var mode = MainMenuController.SelectedItem.GetValue<GameConfigurationMode>();
            if (mode.Type != GlobalGameType.OwnedRooms)
            {
                SLogger.LogError(SLogger.LogComponents.GameConfiguration, "Selected item isn't OwnedRooms, it is: " + mode.Type);
                return;
            }
            OnStartMultiplayerGameSelected(mode, room);
        }

        /// <summary>
        /// The progress-bar label comes from GetGameModeTitle, which falls back to a localized game
        /// type name.
        /// </summary>
        public void ShowProgressBarForGameMode(GameType gameType, GameConfigurationMode mode)
        {
            _progressBarController.SetGameTypeLabel(GetGameModeTitle(gameType, mode));
            _progressBarController.Show();
        }

        /// <summary>
        /// The Closed handler is removed when the window closes, or earlier by
        /// ProcessConnectionLost.
        /// </summary>
        public void ShowSingleplayerWindow(GameType gameType)
        {
            SingleplayerController.ShowView(gameType);
            SingleplayerController.Closed += SingleplayerControllerOnClosed;
        }

        /// <summary>
        /// Positive starts the selected game type. Negative and Neutral just close. Any other value
        /// throws.
        /// </summary>
        private void SingleplayerControllerOnClosed(WindowButtonType windowButtonType, GameType gameType)
        {
            SingleplayerController.Closed -= SingleplayerControllerOnClosed;
            switch (windowButtonType)
            {
                case WindowButtonType.Positive:
                    OnStartSingleplayerGameSelected(gameType);
                    break;
                case WindowButtonType.Negative:
                case WindowButtonType.Neutral:
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(windowButtonType), windowButtonType, null);
            }
        }

        public void ShowTips()
        {
            TipsController.ShowView();
        }

        /// <summary>
        /// Public overload: no source and no friend metadata, so a click on it does nothing in
        /// TopNotificationControllerOnClicked.
        /// </summary>
        public void ShowTopNotification(string message)
        {
            _topNotificationService.ShowNotification(message, TopNotificationSource.None, long.MinValue, true, true, true, false, "", NotificationLevel.Critical);
        }

        /// <summary>
        /// Lazy accessors: the first read creates the controller through the factory and stores it,
        /// and later reads return the same instance.
        /// </summary>
        private IDailyBonusWindowController DailyBonusWindowController =>
            _dailyBonusWindowController ?? (_dailyBonusWindowController = _viewControllerFactory.CreateDailyBonusWindowController());

        private IStoreController StoreController =>
            _storeController ?? (_storeController = _viewControllerFactory.CreateStoreController());

        private IOptionsController OptionsController =>
            _optionsController ?? (_optionsController = _viewControllerFactory.CreateOptionsController());

        private ISingleplayerController SingleplayerController =>
            _singleplayerController ?? (_singleplayerController = _viewControllerFactory.CreateSingleplayerController());

        private IOnlineHelpController OnlineHelpController =>
            _onlineHelpController ?? (_onlineHelpController = _viewControllerFactory.CreateOnlineHelpController());

        private IControlsHelpController ControlsHelpController =>
            _controlsHelpController ?? (_controlsHelpController = _viewControllerFactory.CreateControlsHelpController());

        private IFriendshipController FriendshipController =>
            _friendshipController ?? (_friendshipController = _viewControllerFactory.CreateFriendshipController());

        /// <summary>
        /// The tips controller comes from the factory's CreateComicsController method.
        /// </summary>
        private ITipsController TipsController =>
            _tipsController ?? (_tipsController = _viewControllerFactory.CreateComicsController());

        private IOwnedRoomsController OwnedRoomsController =>
            _ownedRoomsController ?? (_ownedRoomsController = _viewControllerFactory.CreateOwnedRoomsController());

        /// <summary>
        /// Chooses the title in order. A non-null mode gives its top caption. With no mode, the
        /// tutorial gets its fixed title. Any other single-player type takes the caption of the
        /// first configured mode whose type maps to that game type. If the result is empty, it logs
        /// an error and uses the game type's localized name.
        /// </summary>
        private string GetGameModeTitle(GameType gameType, GameConfigurationMode mode)
        {
            var title = string.Empty;
            if (mode == null)
            {
                if (gameType == GameType.Tutorial)
                {
                    title = Tutorial.TutorialTitle;
                }
                else if (gameType.IsSinglePlayer())
                {
                    // A mode matches when the First item of its mapped pair equals the game type.
                    // If none matches, the title stays empty and the fallback below applies.
                    var gameMode = _configurationService.Configuration.Modes.FirstOrDefault(m => m.Type.ToGameTypeMapType().First == gameType);
                    if (gameMode != null)
                    {
                        title = gameMode.CurrentCaptions.Top;
                    }
                }
            }
            else
            {
                title = mode.CurrentCaptions.Top;
            }

            if (string.IsNullOrEmpty(title))
            {
                SLogger.LogError(SLogger.LogComponents.GameConfiguration, "Missing Game Mode Title for game type: " + gameType);
                title = gameType.ToLocalizedString();
            }

            return title;
        }

        private void OnStartMultiplayerGameSelected(GameConfigurationMode mode, pRoom room)
        {
            StartMultiplayerGameSelected?.Invoke(mode, room);
        }

        private void OnStartSingleplayerGameSelected(GameType gameType)
        {
            StartSingleplayerGameSelected?.Invoke(gameType);
        }

        /// <summary>
        /// Also hooks notification clicks, whose friend id metadata comes from the private
        /// ShowTopNotification overload.
        /// </summary>
        private void SubscribeToFriendshipEvents()
        {
            _friendshipService.Chatted += FriendshipServiceOnChatted;
            _friendshipService.FriendshipCancelled += FriendshipServiceOnFriendshipCancelled;
            _friendshipService.FriendshipReplied += FriendshipServiceOnFriendshipReplied;
            _friendshipService.FriendshipRequested += FriendshipServiceOnFriendshipRequested;
            _friendshipService.FriendListUpdated += FriendshipServiceOnFriendListUpdated;
            _friendshipService.FriendUpdated += FriendshipServiceOnFriendUpdated;
            _friendshipService.PermissionsChangeRequested += FriendshipServiceOnPermissionsChangeRequested;
            _topNotificationService.TopNotificationClicked += TopNotificationControllerOnClicked;
        }

        /// <summary>
        /// Like the other friendship notifications, it is skipped while the friendship window is
        /// open, since the window already shows the change.
        /// </summary>
        private void FriendshipServiceOnPermissionsChangeRequested(pUser userInfo)
        {
            if (FriendshipWindowIsShown) return;
            ShowTopNotification(string.Format(Planet.Enums.LangResources.Friendship.PermissionsChangeRequested, userInfo.nickname), userInfo.id, false, true, true);
        }

        /// <summary>
        /// friendId of long.MinValue becomes null metadata. Any other id is boxed as a long, which
        /// TopNotificationControllerOnClicked checks to open the window on that user. Notifications
        /// from this overload are always Critical.
        /// </summary>
        private void ShowTopNotification(string message, long friendId, bool nguiFont = true, bool enqueue = true,
            bool showFriendshipButtonNotification = false, TopNotificationSource source = TopNotificationSource.Friendship)
        {
            _topNotificationService.ShowNotification(message, source, friendId == long.MinValue ? null : (object) friendId, nguiFont, enqueue, true, false, "", NotificationLevel.Critical);
            if (showFriendshipButtonNotification) MainMenuController.SetFriendshipButtonNotificationState(true);
        }

        /// <summary>
        /// Reads the field so checking visibility never creates the friendship controller.
        /// </summary>
        private bool FriendshipWindowIsShown => _friendshipController != null && _friendshipController.IsShown;

        private void FriendshipServiceOnFriendshipRequested(pUser pUser, FriendPermissions requestedPermissions)
        {
            if (FriendshipWindowIsShown) return;
            ShowTopNotification(string.Format(Planet.Enums.LangResources.Friendship.FriendshipRequested, pUser.nickname), pUser.id, false, true, true);
        }

        /// <summary>
        /// Used only for chat messages, which are also suppressed while the player is on the map.
        /// </summary>
        private bool DontShowNotification()
        {
            return FriendshipWindowIsShown || _toolsService.ApplicationStateManager.PlayerOnMap;
        }

        /// <summary>
        /// Only an accepted reply carries the user id and lights the badge. A denial shows a plain
        /// notification.
        /// </summary>
        private void FriendshipServiceOnFriendshipReplied(pUser pUser, bool isAccepted, FriendPermissions approvedPermissions)
        {
            if (FriendshipWindowIsShown) return;
            var message = string.Format(isAccepted ? Planet.Enums.LangResources.Friendship.UserAcceptedFriendship : Planet.Enums.LangResources.Friendship.UserDeniedFriendship, pUser.nickname);
            ShowTopNotification(message, isAccepted ? pUser.id : long.MinValue, false, true, isAccepted);
        }

        private void FriendshipServiceOnFriendshipCancelled(pUser pUser)
        {
            if (FriendshipWindowIsShown) return;
            ShowTopNotification(string.Format(Planet.Enums.LangResources.Friendship.FriendshipCancelled, pUser.nickname), long.MinValue, false);
        }

        /// <summary>
        /// Chat notifications are the only ones passed with enqueue false. The sender must be in
        /// AllUsers to get a nickname; otherwise the message is logged and dropped.
        /// </summary>
        private void FriendshipServiceOnChatted(long userId, string message, bool isMine)
        {
            if (DontShowNotification()) return;
            if (isMine)
            {
                SLogger.LogError(SLogger.LogComponents.Friendship, "Message can't be mine here");
                return;
            }

            UserInfo info;
            if (!_friendshipService.AllUsers.TryGetValue(userId, out info))
            {
                SLogger.LogError(SLogger.LogComponents.Friendship, "Can't find friend with such id");
                return;
            }
            ShowTopNotification(info.Nickname + ": " + message, userId, false, false, true);
        }


        /// <summary>
        /// Runs its logic only on the first update after construction or a server change. A
        /// non-MinValue sender id from the Firebase service opens the friendship window on that
        /// user if the user is known. In both cases it returns without checking pending requests.
        /// </summary>
        private void FriendshipServiceOnFriendListUpdated()
        {
            if (!_initialFriendListUpdate)
            {
                return;
            }

            _initialFriendListUpdate = false;
            var senderId = _firebaseNotificationService.GetSenderId();

            if (senderId != long.MinValue)
            {
                if (_friendshipService.AllUsers.ContainsKey(senderId))
                {
                    ShowFriendshipWindow(senderId);
                }
                return;
            }

            // With pending requests it shows one notification with their count. The notification
            // is tied to the first pending user, so a click opens the window there.
            var pendingUsers = _friendshipService.AllUsers.Where(t => t.Value.Status == FriendshipStatus.Pending).ToList();

            if (FriendshipWindowIsShown || !pendingUsers.Any())
            {
                return;
            }

            ShowTopNotification(string.Format(Planet.Enums.LangResources.Friendship.PendingUsersNotification, pendingUsers.Count), pendingUsers.First().Value.Id, true, true, true);
        }

        /// <summary>
        /// Only updates flagged notify produce an online notification. No badge is set.
        /// </summary>
        private void FriendshipServiceOnFriendUpdated(pFriend pFriend, bool notify)
        {
            if (FriendshipWindowIsShown || !notify)
            {
                return;
            }
            ShowTopNotification(string.Format(Planet.Enums.LangResources.Friendship.FriendIsOnline, pFriend.user.nickname), pFriend.user.id, false);
        }

        /// <summary>
        /// Ignored on the map. Only friendship notifications whose metadata is a boxed long user id
        /// open the friendship window.
        /// </summary>
        private void TopNotificationControllerOnClicked(TopNotificationSource source, object metaData)
        {
            if (_toolsService.ApplicationStateManager.IsOnMap())
            {
                return;
            }
            if (source == TopNotificationSource.Friendship && metaData is long)
            {
                ShowFriendshipWindow((long) metaData);
            }
        }

        /// <summary>
        /// Virtual, so a subclass can change how the teleport request is raised.
        /// </summary>
        protected virtual void OnTeleportToFriendSelected(UserInfo userInfo)
        {
            TeleportToFriendSelected?.Invoke(userInfo);
        }
    }
}
