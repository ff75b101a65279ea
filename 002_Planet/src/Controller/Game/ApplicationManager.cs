/*
 * Coordinates the game client's top-level flow: starting single-player, tutorial and multiplayer
 * games, reacting to login, session and map events from the network layer, and showing the main
 * menu, connection dialogs, update and maintenance windows, and email login forms. The constructor
 * subscribes to events from the account, crash watcher, view, spinner and network services, and
 * the handlers below drive all later behaviour. At most one game process controller exists at a
 * time; it is created in CreateGameProcessController and released in ReleaseGame, and many
 * handlers branch on whether it exists. Multiplayer starts go through ReconnectToServer: if the
 * session is not online, the start callback is stored and run later by
 * StartGameAfterLoginSucceeded when login or session restore succeeds. Window handlers subscribe
 * to a shared window's Closed event just before showing it and unsubscribe as their first step, so
 * each subscription handles only one close.
 */
namespace Planet.Controller.Game
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Ads;
    using Account;
    using Enums;
    using Enums.View;
    using Enums.Store;
    using Enums.Thread;
    using Enums.View.GameConfiguration;
    using Model.View.Friendship;
    using Model.View.GameConfiguration;
    using Model.View.Windows;
    using MultipleInputWindow;
    using ProgressBar;
    using protocol;
    using Scripts.Enums.View;
    using Service.Configuration;
    using Service.CrashWatcher;
    using Service.Facebook;
    using Service.ModalWindowsService;
    using Service.Network;
    using Service.Mail;
    using Service.Options;
    using Service.Rate;
    using Service.Store;
    using Service.Skin;
    using Service.Tools;
    using Shared.Spinner;
    using Shared.Windows.DialogWindow;
    using Shared.Windows.InputWindow;
    using Shared.Windows.ReportProblemWindow;
    using Tools;
    using Tools.Extensions;
    using Tools.Map;
    using UnityEngine;
    using View;
    using Zenjector.Interface;

    using Account = Model.Options.IAccount;

    public class ApplicationManager : IApplicationManager
    {
        private readonly Account _account;
        private readonly IAccountController _accountController;
        private readonly IAdsManager _adsManager;
        private readonly IConfigurationService _configurationService;
        private readonly ICrashWatcherService _crashWatcherService;
        private readonly IDelayedStartLauncher _delayedStartLauncher;
        private readonly IFacebookService _facebookService;
        private readonly IGenericFactory<IGameProcessController> _gameProcessControllerFactory;
        private readonly IModalViewStack _modalViewStack;
        private readonly IOptionsService _optionsService;
        private readonly IProcessActionService _processActionService;
        private readonly IProcessEventService _processEventService;
        private readonly ISkinService _skinService;
        private readonly ISpinnerController _spinnerController;
        private readonly IToolsService _toolsService;
        private readonly IThreadController _threadController;
        private readonly IViewControllerManager _viewControllerManager;
        private readonly IViewStack _viewStack;
        private readonly IWindowsService _windowsService;
        private readonly IGenericFactory<IRateService> _rateServiceFactory;
        private readonly IProgressBarController _progressBarController;
        private readonly IReportProblemWindowController _reportProblemWindowController;
        private readonly IGenericFactory<IMailService> _mailServiceFactory;

        /// <summary>
        /// Start action waiting for the connection to come up, paired with the mode it was queued
        /// for. It holds at most one entry, so a newer ReconnectToServer call replaces an older
        /// one. It is consumed by StartGameAfterLoginSucceeded and dropped on session interruption
        /// or spinner interruption.
        /// </summary>
        private Couple<GameConfigurationMode, Action> _callbackAfterReconnectToOtherServer;
        /// <summary>
        /// The single active game process controller, or null when no game is running. It is set
        /// only by CreateGameProcessController and cleared only by ReleaseGame.
        /// </summary>
        private IGameProcessController _gameProcessController;
        /// <summary>
        /// Owned-rooms mode and room chosen before the tutorial was forced on the player.
        /// PlayOwnedRoomsAfterTutorial joins this room once the tutorial finishes.
        /// </summary>
        private Couple<GameConfigurationMode, pRoom> _ownedRoomsAfterTutorialInfo;
        /// <summary>
        /// Set by the controller's GoToCreative event and consumed by the next MapLeft. That
        /// MapLeft then starts a creative mode instead of returning to the main menu.
        /// </summary>
        private bool _shouldGoToCreativeAfterMapLeft;
        /// <summary>
        /// True while the current start is the tutorial. ShowMainMenu uses it so the menu does not
        /// prefer single-player after a tutorial, even when offline.
        /// </summary>
        private bool _tutorialStarted;

        private IRateService _rateService;
        private IMailService _mailService;

        /// <summary>
        /// Most handlers use this to tell "in a game" from "in the menus".
        /// </summary>
        private bool HasGameProcessController
        {
            get { return _gameProcessController != null; }
        }

        private IRateService RateService
        {
            // Created on first use through the factory and then reused for the manager's lifetime.
            get { return _rateService ?? (_rateService = _rateServiceFactory.Create()); }
        }

        private IMailService MailService
        {
            // Lazily created like RateService; only the email forms use it.
            get { return _mailService ?? (_mailService = _mailServiceFactory.Create()); }
        }

        public ApplicationManager(IGenericFactory<IGameProcessController> gameProcessControllerFactory,
            IOptionsService optionsService,
            IDelayedStartLauncher delayedStartLauncher,
            IViewStack viewStack,
            IModalViewStack modalViewStack,
            IViewControllerManager viewControllerManager,
            IConfigurationService configurationService,
            IProcessEventService processEventService,
            IWindowsService windowsService,
            IToolsService toolsService,
            ISpinnerController spinnerController,
            IGenericFactory<IRateService> rateServiceFactory,
            Account account,
            ICrashWatcherService crashWatcherService,
            ISkinService skinService,
            IProcessActionService processActionService,
            IFacebookService facebookService,
            IGenericFactory<IMailService> mailServiceFactory,
            IThreadController threadController,
            IProgressBarController progressBarController,
            IReportProblemWindowController reportProblemWindowController,
            IAccountController accountController,
            IAdsManager adsManager)
        {
            _adsManager = adsManager;
            _accountController = accountController;
            _reportProblemWindowController = reportProblemWindowController;
            _progressBarController = progressBarController;
            _threadController = threadController;
            _gameProcessControllerFactory = gameProcessControllerFactory;
            _optionsService = optionsService;
            _delayedStartLauncher = delayedStartLauncher;
            _viewStack = viewStack;
            _modalViewStack = modalViewStack;
            _configurationService = configurationService;
            _windowsService = windowsService;
            _toolsService = toolsService;
            _spinnerController = spinnerController;
            _processEventService = processEventService;
            _viewControllerManager = viewControllerManager;
            _rateServiceFactory = rateServiceFactory;
            _account = account;
            _crashWatcherService = crashWatcherService;
            _skinService = skinService;
            _processActionService = processActionService;
            _facebookService = facebookService;
            _mailServiceFactory = mailServiceFactory;

            // All handlers are attached here for the lifetime of this instance, so events raised
            // by these services arrive here as soon as construction finishes.
            _accountController.QuitGame += AccountControllerOnQuitGame;
            _crashWatcherService.CrashDialogClosed += CrashWatcherServiceOnCrashDialogClosed;
            _viewControllerManager.StartSingleplayerGameSelected += ViewControllerManagerOnStartSingleplayerGameSelected;
            _viewControllerManager.StartMultiplayerGameSelected += ViewControllerManagerOnStartMultiplayerGameSelected;
            _viewControllerManager.MainMenuController.GameConfigurationModeSelected += MainMenuControllerOnGameConfigurationModeSelected;
            _viewControllerManager.MainMenuController.CloseBannerButtonClicked += MainMenuControllerOnCloseBannerButtonClicked;
            _viewControllerManager.MainMenuController.MainMenuButtonClicked += MainMenuControllerOnMainMenuButtonClicked;
            _viewControllerManager.MainMenuController.Shown += MainMenuControllerOnShown;
            _viewControllerManager.MainMenuController.SelectServer += MainMenuControllerOnSelectServer;
            _viewControllerManager.MainMenuController.LocalizationChanged += MainMenuControllerOnLocalizationChanged;
            _viewControllerManager.TeleportToFriendSelected += ViewControllerManagerOnTeleportToFriendSelected;
            _processActionService.SessionInterrupted += ProcessActionServiceOnSessionInterrupted;
            _processActionService.RequiredGameStateProblem += ProcessActionServiceOnRequiredGameStateProblem;
            _spinnerController.Interrupted += SpinnerControllerOnInterrupted;
            _processEventService.RestoreSessionSucceeded += ProcessEventServiceOnRestoreSessionSucceeded;
            _processEventService.NotificationMessage += ProcessEventServiceOnNotificationMessage;
            _processEventService.MapRejoined += ProcessEventServiceOnMapRejoined;
            _processEventService.SetupProtocolFailed += ProcessEventServiceOnSetupProtocolFailed;
            _processEventService.MapLeft += ProcessEventServiceOnMapLeft;
            _processEventService.LoginFailed += ProcessEventServiceOnLoginFailed;
            _processEventService.RemoteLogout += ProcessEventServiceOnRemoteLogout;
            _processEventService.LoginSucceeded += ProcessEventServiceOnLoginSucceeded;
        }

        #region Interface

        #region Events

        public event Action QuitGame;
        public event Action SelectServer;

        #endregion

        #region Methods

        public void PauseApplication(bool isPaused)
        {
            // Single-player sessions have no server account, so pause state is neither reported
            // nor forwarded from here.
            if (_configurationService.LastPlayedMode.IsSingleplayer)
            {
                return;
            }

            // The MainMenu and OnMap states are combined with | and checked together, so the
            // server hears about the pause both in the menu and in a game.
            if (_toolsService.ApplicationStateManager.IsCurrentApplicationStateEqualTo(ApplicationState.MainMenu |
                                                                            ApplicationState.OnMap))
            {
                // Only the pause argument carries a value; every other account field is passed as
                // null, NotSpecified or 0.
                _processActionService.UpdateUserAccountAction(null, null, null, Gender.NotSpecified, 0, isPaused, null);
            }

            if (_toolsService.ApplicationStateManager.IsCurrentApplicationStateEqualTo(ApplicationState.OnMap))
            {
                // Relies on a game process controller existing whenever the state is OnMap.
                _gameProcessController.PauseGame(isPaused);
            }
        }

        /// <summary>
        /// Entry point for every mode selection. With userInfo the player joins that user's room
        /// (teleport to a friend); without it the mode's configured room is used. The update check
        /// can be skipped by callers that already handled it. Example: Play(survivalMode) with
        /// tutorial disabled and no user stores survivalMode as last played, then reconnects, then
        /// shows the rate prompt, then validates and joins room mode.RoomId.
        /// </summary>
        public void Play(GameConfigurationMode mode, bool skipUpdateCheck = false, UserInfo userInfo = null)
        {
            SLogger.LogToReport(SLogger.LogComponents.GUI,
                $"Play [mode: {mode}; skipUpdateCheck {skipUpdateCheck}" +
                (userInfo == null ? string.Empty : $"; userId: {userInfo.Id}") + "]");

            // Any explicit Play cancels a pending automatic rejoin after a lost connection.
            _account.ShouldJoinMapAutomaticallyAfterConnectionLost = false;
            _tutorialStarted = false;
            // When maintenance or an update is required, IsUpdateOrMaintenanceNeeded has already
            // shown the matching window, so nothing else happens.
            if (!skipUpdateCheck && IsUpdateOrMaintenanceNeeded(mode.Server))
            {
                return;
            }

            _configurationService.SetLastPlayedMode(mode);
            // long.MinValue is the "no target user" marker used throughout; StartGame and
            // IsGameValid receive it unchanged.
            long userId = long.MinValue;
            pRoom room;

            if (userInfo == null)
            {
                // A fresh default room whose only configured field is the mode's room id; game
                // mode and server id are filled inside the start callbacks.
                room = new pRoom().Default();
                room.id = mode.RoomId;
            }
            else
            {
                userId = userInfo.Id;
                room = userInfo.Room;
            }

            // ToGameTypeMapType returns a pair; only its game type is needed here, and
            // ReconnectToServer converts the mode again to also get the map type.
            var modeType = mode.Type.ToGameTypeMapType().First;
            switch (modeType)
            {
                case GameType.SingleplayerSurvival:
                case GameType.SingleplayerCreative:
                    _viewControllerManager.ShowSingleplayerWindow(modeType);
                    break;

                case GameType.Survival:
                    // The tutorial replaces a plain survival start only when the player is not
                    // heading to a specific user.
                    if (_optionsService.Options.TutorialEnabled && userId == long.MinValue)
                    {
                        PlayTutorial();
                    }
                    else
                    {
                        ReconnectToServer(mode,
                            () =>
                            {
                                // The room is filled in inside the rate-prompt callback. It runs
                                // after the reconnect succeeds and the prompt completes, which may
                                // be much later than this call.
                                RateService.RateUs(() =>
                                {
                                    room.game_mode = pGameMode.SURVIVAL;
                                    room.server_id = mode.ServerId;
                                    ValidateAndStartMultiplayerGame(mode,
                                        room,
                                        userId);
                                });
                            });
                    }
                    break;

                case GameType.Creative:
                    ReconnectToServer(mode,
                        () =>
                        {
                            RateService.RateUs(() =>
                            {
                                room.game_mode = pGameMode.CREATIVE;
                                room.server_id = mode.ServerId;
                                ValidateAndStartMultiplayerGame(mode,
                                    room,
                                    userId);
                            });
                        });
                    break;

                case GameType.OwnedRooms:
                    ReconnectToServer(mode,
                        () =>
                        {
                            // Without a target user there is no room yet, so the owned-rooms
                            // window lets the player pick one; its selection arrives through
                            // StartMultiplayerGameSelected.
                            if (userId == long.MinValue)
                            {
                                _viewControllerManager.ShowOwnedRoomsWindow(false);
                            }
                            else
                            {
                                ValidateAndStartMultiplayerGame(mode,
                                    room,
                                    userId);
                            }
                        });
                    break;

                default:
                    // Mode types outside the five listed game types are rejected with an
                    // exception.
                    throw new ArgumentOutOfRangeException();
            }
        }

        public void StartSession()
        {
            // Recommended updates are skipped here, so only maintenance or a more urgent update
            // stops the session from starting.
            if (IsUpdateOrMaintenanceNeeded(_configurationService.Server, true))
            {
                return;
            }

            // Opens the protocol handshake with the server; success and failure come back as
            // LoginSucceeded, RestoreSessionSucceeded or SetupProtocolFailed events.
            _processActionService.SetupProtocolAction((int) protocol.pMessage.Type.SETUP_PROTOCOL_ACTION);
        }

        #endregion

        #endregion

        #region EventHandlers

        private void AccountControllerOnQuitGame()
        {
            OnQuitGame();
        }

        private void CrashWatcherServiceOnCrashDialogClosed(
            CrashWatcherService.CheckCrashDialogResult checkCrashDialogResult)
        {
            switch (checkCrashDialogResult)
            {
                case CrashWatcherService.CheckCrashDialogResult.ChangeViewDistance:
                    _viewControllerManager.ShowOptionsWindowAndHighlightItem(OptionsItemType.ViewDistance, false);
                    break;

                case CrashWatcherService.CheckCrashDialogResult.Reconnect:
                    // Replays the last mode. The update check is skipped unless the server demands
                    // a Critical update, so a crash reconnect is blocked only by a mandatory
                    // update or maintenance.
                    Play(_configurationService.LastPlayedMode,
                        _configurationService.Server.UpdateUrgency != ClientUpdateUrgency.Critical);
                    break;

                case CrashWatcherService.CheckCrashDialogResult.NoAction:
                    break;

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        private void EmailRegistrationCompletedMessageOnClosed()
        {
            // Unsubscribes first so this one-shot handler does not fire on later, unrelated
            // message windows.
            _windowsService.MessageWindowController.Closed -= EmailRegistrationCompletedMessageOnClosed;
            ShowEmailLoginWindow();
        }

        private void GameProcessControllerOnGameQuit(UserInfo userInfo)
        {
            // A null user means a normal quit; a user means the quit was a teleport to someone in
            // a different mode.
            if (userInfo == null)
            {
                ShowMainMenu();
            }
            else
            {
                TeleportToUserInAnotherGameMode(userInfo);
            }
        }

        private void GameProcessControllerOnGoToCreative()
        {
            // Only records the request; the switch happens in ProcessEventServiceOnMapLeft once
            // the server confirms the map was left.
            _shouldGoToCreativeAfterMapLeft = true;
        }

        private void GenderAgeSelectionWindowControllerOnClosed(int age, Gender gender)
        {
            _windowsService.GenderAgeSelectionWindowController.Closed -= GenderAgeSelectionWindowControllerOnClosed;

            LogGenderAndAge(age, gender);

            // Returns a skin only when the default skin no longer matches the chosen gender;
            // otherwise null.
            var skin = GetSkinByGender(gender);

            SendNewUserInfoToServer(age, gender, skin);
        }

        private void InviteFriendsWithoutFacebookDialogOnClosed(WindowButtonType windowButtonType)
        {
            _windowsService.DialogWindowController.Closed -= InviteFriendsWithoutFacebookDialogOnClosed;
            switch (windowButtonType)
            {
                case WindowButtonType.Positive:
                    // Accepting the dialog logs the player out.
                    _accountController.ProcessLogout();
                    break;

                case WindowButtonType.Neutral:
                case WindowButtonType.Negative:
                    break;

                default:
                    throw new ArgumentOutOfRangeException("windowButtonType");
            }
        }

        private void LostConnectionDialogOnClosed(WindowButtonType buttonType)
        {
            // The three-button dialog is shared, so the handler removes itself before acting on
            // the choice.
            _windowsService.ThreeButtonsDialogWindowController.Closed -= LostConnectionDialogOnClosed;

            switch (buttonType)
            {
                case WindowButtonType.Neutral:
                    // Neutral falls back to offline play. Tools switch to single-player before the
                    // menu is reached, the session is closed, and the single-player survival mode
                    // starts if the configuration has one.
                    _toolsService.Initialize(GameMode.Singleplayer);
                    QuitToMainMenu();
                    _processActionService.CloseSession();
                    var lastSingleplayerMode = _configurationService.SurvivalSingleplayerMode;
                    if (lastSingleplayerMode != null)
                    {
                        Play(lastSingleplayerMode);
                    }

                    break;

                case WindowButtonType.Positive:
                    // Retries the handshake only when no connection is up or in progress, so
                    // repeated taps do not open parallel attempts.
                    if (!_processActionService.IsOnline && !_processActionService.IsConnecting)
                    {
                        _spinnerController.Show(WaitingType.Connecting, 3, SpinnerPriority.None);
                        _processActionService.SetupProtocolAction((int) protocol.pMessage.Type.SETUP_PROTOCOL_ACTION);
                    }

                    break;

                case WindowButtonType.Negative:
                    // Negative tears down the online session like Neutral but opens the problem
                    // report instead of starting offline play.
                    _toolsService.Initialize(GameMode.Singleplayer);
                    QuitToMainMenu();
                    _processActionService.CloseSession();
                    _reportProblemWindowController.ShowProblemReport();
                    break;

                default:
                    throw new ArgumentOutOfRangeException("buttonType");
            }

            SLogger.LogToReport(SLogger.LogComponents.GUI, $"LostConnectionDialogOnClosed: {buttonType}");
        }

        private void MainMenuControllerOnCloseBannerButtonClicked()
        {
            // The remove-ads purchase is not offered while a game is running.
            if (HasGameProcessController)
            {
                return;
            }

            _viewControllerManager.ShowAndPurchaseProductType(ClientProductType.RemoveAds);
        }

        private void MainMenuControllerOnGameConfigurationModeSelected(GameConfigurationMode gameConfigurationMode)
        {
            Play(gameConfigurationMode);
        }

        private void MainMenuControllerOnLocalizationChanged(string language)
        {
            _optionsService.SetLanguage(language);

            // The language is always saved locally but sent to the server only when online.
            if (_processActionService.IsOnline)
            {
                _processActionService.UpdateUserAccountAction(null, null, null, Gender.NotSpecified, 0, null, language);
            }
        }

        private void MainMenuControllerOnMainMenuButtonClicked(MainMenuActionType mainMenuActionType)
        {
            switch (mainMenuActionType)
            {
                case MainMenuActionType.Help:
                    _viewControllerManager.ShowOnlineHelp();
                    break;

                case MainMenuActionType.Options:
                    // The options window opens directly unless the player is online and has not
                    // yet given gender and age. In that case the flag is set before the prompt
                    // opens, so the prompt appears at most once.
                    if (_optionsService.Options.HasSpecifiedGenderAge || !_processActionService.IsOnline)
                    {
                        _viewControllerManager.ShowOptionsWindow(false);
                    }
                    else
                    {
                        _optionsService.SetHasSpecifiedGenderAge(true);
                        _viewControllerManager.ShowOptionsWindowAndHighlightItem(OptionsItemType.Nickname, false);
                        _windowsService.GenderAgeSelectionWindowController.Closed += GenderAgeSelectionWindowControllerOnClosed;
                        ((IViewController) _windowsService.GenderAgeSelectionWindowController).ShowView();
                    }
                    break;

                case MainMenuActionType.LogOut:
                    var st = _optionsService.Options.LastSessionType;
                    // Facebook sessions log out through the account controller; every other
                    // session type reopens the email login form.
                    switch (st)
                    {
                        default:
                            ShowEmailLoginWindow();
                            break;
                        case SessionType.Facebook:
                            _accountController.ProcessLogout();
                            break;
                    }
                    break;

                case MainMenuActionType.FBLogin:
                    // The store, invite, coin and Facebook login actions first start a session,
                    // since they need the server.
                    _processActionService.StartSession();
                    _accountController.ProcessFBLogin();
                    break;

                case MainMenuActionType.Invite:
                    _processActionService.StartSession();
                    InviteUserRequest();
                    break;

                case MainMenuActionType.Store:
                    _processActionService.StartSession();
                    _viewControllerManager.ShowGlobalProductStore();
                    break;

                case MainMenuActionType.Tips:
                    _viewControllerManager.ShowTips();
                    break;

                case MainMenuActionType.ControlsHelp:
                    _viewControllerManager.ShowControlsHelp();
                    break;

                case MainMenuActionType.ChangeServer:
                    // The state changes to Connected before the menu closes, so state checks made
                    // while the menu closes see that value.
                    _toolsService.ApplicationStateManager.SetState(ApplicationState.Connected);
                    _viewControllerManager.CloseMainMenuToChangeServer();
                    break;

                case MainMenuActionType.Friendship:
                    _viewControllerManager.ShowFriendshipWindow();
                    break;

                case MainMenuActionType.MoreCoins:
                    _processActionService.StartSession();
                    _viewControllerManager.ShopInAppStore(true);
                    break;

                case MainMenuActionType.Bonus:
                    _viewControllerManager.ShowDailyBonusWindow();
                    break;

                default:
                    throw new ArgumentOutOfRangeException("mainMenuActionType");
            }
        }

        private void MainMenuControllerOnSelectServer()
        {
            SelectServer?.Invoke();
        }

        private void MainMenuControllerOnShown()
        {
            _accountController.ProcessMainMenuShown();
        }

        private void MessageWindowControllerOnClosed()
        {
            // One-shot handler for the "room no longer accessible" message; after it closes, the
            // player is sent to the main menu.
            _windowsService.MessageWindowController.Closed -= MessageWindowControllerOnClosed;
            QuitToMainMenu();
        }

        private void OfflineModeNoConnectionDialogWindowControllerOnClosed(WindowButtonType windowButtonType)
        {
            // Detaches itself first like the other shared-window handlers.
            _windowsService.DialogWindowController.Closed -= OfflineModeNoConnectionDialogWindowControllerOnClosed;
            switch (windowButtonType)
            {
                case WindowButtonType.Positive:
                    _viewStack.Clear();
                    // In Unity -1 is SleepTimeout.NeverSleep, keeping the screen awake while the
                    // player continues offline.
                    Screen.sleepTimeout = -1;
                    _toolsService.Initialize(GameMode.Singleplayer);
                    // A player still on the map keeps playing offline with the HUD restored;
                    // otherwise the main menu is shown.
                    if (_toolsService.ApplicationStateManager.PlayerOnMap)
                    {
                        _gameProcessController.ShowHUD();
                    }
                    else
                    {
                        QuitToMainMenu();
                    }
                    break;

                case WindowButtonType.Negative:
                    _spinnerController.Show(WaitingType.Connecting, 3, SpinnerPriority.None);
                    _processActionService.SetupProtocolAction((int) protocol.pMessage.Type.SETUP_PROTOCOL_ACTION);
                    break;

                case WindowButtonType.Neutral:
                default:
                    // This dialog is not expected to report a Neutral button, so Neutral and
                    // unknown values both throw.
                    throw new ArgumentOutOfRangeException("windowButtonType", windowButtonType, null);
            }
        }

        private void ProcessActionServiceOnRequiredGameStateProblem()
        {
            if (HasGameProcessController)
            {
                // When the server reports a game-state problem, the running game is quit; with no
                // game there is nothing to do.
                _gameProcessController.QuitGame(true);
            }
        }

        private void ProcessActionServiceOnSessionInterrupted()
        {
            SLogger.Log(() => "ProcessActionServiceOnSessionInterrupted");
            // Suppresses the next rate prompt, which would otherwise come up during the reconnect
            // that follows.
            RateService.SkipShowingRateUsOnce = true;
            _viewControllerManager.ProcessConnectionLost();
            // Only multiplayer games depend on the connection, so single-player games keep
            // running.
            if (HasGameProcessController && !_configurationService.LastPlayedMode.IsSingleplayer)
            {
                _gameProcessController.Disable();
            }

            ShowConnectionProblemDialog();
            // Drops any queued start so a later successful login does not start a game the player
            // is no longer waiting for.
            _callbackAfterReconnectToOtherServer = null;
        }

        private void ProcessEventServiceOnLoginFailed(protocol.ActionError error)
        {
            // A failed login ends any running multiplayer game before the error is handled.
            if (HasGameProcessController && !_configurationService.LastPlayedMode.IsSingleplayer)
            {
                _gameProcessController.ForceQuitToTitle();
            }

            // For an unknown email address, the completion message is shown and closing it reopens
            // the login form.
            if (error == protocol.ActionError.EMAIL_DOESNOT_EXIST)
            {
                _windowsService.MessageWindowController.ShowEmailRegistrationCompletedMessage();
                _windowsService.MessageWindowController.Closed += EmailRegistrationCompletedMessageOnClosed;
            }
        }

        private void ProcessEventServiceOnLoginSucceeded(protocol.pUserAccount userAccountInfo, long tick)
        {
            // After a crash on the previous run, the next fullscreen ad is skipped.
            if (_crashWatcherService.CrashedLastTime)
            {
                _adsManager.SkipDisplayingFullscreenAd = true;
            }

            // The application state follows whether a game controller is alive, not whether the
            // server says the player is on a map.
            _toolsService.ApplicationStateManager.SetState(HasGameProcessController
                ? ApplicationState.OnMap
                : ApplicationState.MainMenu);
            _accountController.ProcessLoginSucceeded(userAccountInfo, tick);
            _viewControllerManager.MainMenuController.Update();

            // A single-player game in progress is left untouched by a background login.
            if (_toolsService.IsSingleplayerMode && HasGameProcessController)
            {
                return;
            }

            // A start queued by ReconnectToServer takes precedence over every other post-login
            // action below.
            if (StartGameAfterLoginSucceeded())
            {
                return;
            }

            #region Skipping MainMenu

            // The SkipMainMenu setting starts the first configured mode directly; the update check
            // is skipped because the handshake already passed it.
            if (_configurationService.SkipMainMenu)
            {
                SLogger.Log(SLogger.LogComponents.GameConfiguration,
                    () => "Skipping MainMenu and playing " + _configurationService.Configuration.Modes[0].CurrentCaptions.Top);
                _delayedStartLauncher.PerformAction(() =>
                {
                    Play(_configurationService.Configuration.Modes[0], true);
                });
                return;
            }

            #endregion

            // After a connection loss in survival, the player is rejoined once through a delayed
            // Play, and the flag is cleared so it happens only once. Other modes fall through to
            // the main menu.
            if (_account.ShouldJoinMapAutomaticallyAfterConnectionLost &&
                _configurationService.LastPlayedMode.Type == GlobalGameType.Survival)
            {
                SLogger.Log(SLogger.LogComponents.Network,
                    () =>
                        "Automatically starting survival after connection lost: " +
                        _account.ShouldJoinMapAutomaticallyAfterConnectionLost);
                _account.ShouldJoinMapAutomaticallyAfterConnectionLost = false;
                _adsManager.SkipDisplayingFullscreenAd = true;

                // Play runs through the delayed start launcher with a 1000 delay argument, and the
                // fullscreen ad skip is set beforehand.
                _delayedStartLauncher.PerformAction(() => Play(_configurationService.LastPlayedMode), 1000);
            }
            else
            {
                ClearViewStacksAndShowMainMenu();
            }
        }

        private void ProcessEventServiceOnMapLeft(bool isRoomAccessible)
        {
            if (_shouldGoToCreativeAfterMapLeft)
            {
                _shouldGoToCreativeAfterMapLeft = false;
                // The creative mode wanted is the rentable type if the configuration has it,
                // otherwise the renewable type. If no configured mode has that type, nothing is
                // started.
                var gameType = _configurationService.Configuration.HasType(GameConfigurationType.Rentable)
                    ? GlobalGameType.CreativeRentable
                    : GlobalGameType.CreativeRenewable;
                var options = _configurationService.Configuration.Modes.FirstOrDefault(m => m.Type == gameType);
                if (options != null)
                {
                    Play(options, true);
                }
            }
            else
            {
                // A room that can still be entered returns straight to the menu; otherwise a
                // message is shown first and the menu follows when it closes.
                if (isRoomAccessible)
                {
                    QuitToMainMenu();
                }
                else
                {
                    _windowsService.MessageWindowController.Closed += MessageWindowControllerOnClosed;
                    _windowsService.MessageWindowController.ShowRoomIsNoLongerAccessibleMessage();
                }

                // The fullscreen ad is shown only on the return-to-menu path, not when switching
                // to creative.
                _adsManager.ShowFullscreenAd(LocationType.MainMenu, false);
            }
        }

        private void ProcessEventServiceOnMapRejoined(pPlayer pPlayer, List<Vector2i> chunkPositions)
        {
            // A rejoin is forced only when the client is not already on a map, for example after
            // the map was left locally during a reconnect.
            if (!_toolsService.ApplicationStateManager.PlayerOnMap)
            {
                ForceJoinMap(pPlayer, chunkPositions);
            }
        }

        private void ProcessEventServiceOnNotificationMessage(string message)
        {
            // Server notifications are shown only while the main menu is visible; at other times
            // they are dropped.
            if (_viewControllerManager.MainMenuController.IsShown)
            {
                _windowsService.MessageWindowController.ShowServerMessage(message);
            }
        }

        private void ProcessEventServiceOnRemoteLogout(protocol.pRemoteLogoutReason reason)
        {
            // A remote logout always ends the running game and returns to the title screen.
            if (HasGameProcessController)
            {
                _gameProcessController.ForceQuitToTitle();
            }
        }

        /// <summary>
        /// Handles a restored session. isOnMap reports whether the server still has the player on a
        /// map, and the client's view of the map is reconciled against it.
        /// </summary>
        private void ProcessEventServiceOnRestoreSessionSucceeded(protocol.pUserAccount userAccountInfo, bool isOnMap,
            long sessionSecret)
        {
            _toolsService.ApplicationStateManager.SetState(HasGameProcessController
                ? ApplicationState.OnMap
                : ApplicationState.MainMenu);
            _accountController.ProcessRestoreSessionSucceeded(userAccountInfo, isOnMap, sessionSecret);

            // isOnMap is passed so a queued start is skipped while the server still has the player
            // on a map.
            if (StartGameAfterLoginSucceeded(isOnMap))
            {
                return;
            }

            _viewControllerManager.MainMenuController.Update();

            // The client is on a map: a multiplayer game resumes if the server agrees, or quits if
            // the server no longer has the player there.
            if (_toolsService.ApplicationStateManager.PlayerOnMap)
            {
                if (HasGameProcessController && !_toolsService.IsSingleplayerMode)
                {
                    if (isOnMap)
                    {
                        _gameProcessController.ProcessRestoreSessionSucceeded();
                    }
                    else
                    {
                        _gameProcessController.QuitGame(true);
                    }
                }
            }
            else if (isOnMap)
            {
                _spinnerController.Show(WaitingType.Connecting, 3, SpinnerPriority.High);
                CreateGameProcessController(_optionsService.Options.LastGameMode.ToGameType());
            }
            else
            {
                ClearViewStacksAndShowMainMenu();
            }
        }

        private void ProcessEventServiceOnSetupProtocolFailed(protocol.ActionError actionError, string marketUrl)
        {
            switch (actionError)
            {
                // A version rejection always counts as a Critical update. A mismatch with the
                // configured urgency is logged, but the Critical window is shown regardless.
                case protocol.ActionError.INVALID_VERSION:
                    if (_configurationService.Server.UpdateUrgency != ClientUpdateUrgency.Critical)
                    {
                        SLogger.LogError(SLogger.LogComponents.GameConfiguration,
                            "Mode in configuration and server have different update urgencies");
                    }

                    ProcessApplicationUpdateNeeded(ClientUpdateUrgency.Critical, _configurationService.Server.UpdateInfo);
                    break;
                default:
                    // Any other handshake failure closes the session and is logged as an error.
                    _processActionService.CloseSession();
                    SLogger.LogError(SLogger.LogComponents.Network, $"SetupProtocolFailed: {actionError}", true);
                    break;
            }
        }

        private void SpinnerControllerOnInterrupted(WaitingType waitingType)
        {
            // Cancelling the spinner also cancels any queued reconnect start, even when no game is
            // running.
            _callbackAfterReconnectToOtherServer = null;
            if (!HasGameProcessController)
            {
                return;
            }

            if (_configurationService.LastPlayedMode.IsSingleplayer)
            {
                ProcessSpinnerInterruptionInSingleplayerGame(waitingType);
            }
            else
            {
                ProcessSpinnerInterruptionInMultiplayerGame(waitingType);
            }
        }

        private void TutorialGameProcessControllerOnTutorialFinished()
        {
            // StartGame sets the camera clear flags to Depth; they are restored here before the
            // tutorial controller is released.
            SetCamerasClearFlags(CameraClearFlags.SolidColor);
            ReleaseGame();

            // A tutorial started from owned rooms continues into the owned room saved before it;
            // any other tutorial continues into survival.
            if (_configurationService.LastPlayedMode.Type == GlobalGameType.OwnedRooms)
            {
                PlayOwnedRoomsAfterTutorial();
            }
            else
            {
                // If the last played mode is not survival, it is replaced by the first configured
                // survival mode. With no survival mode configured, the main menu is shown instead.
                if (_configurationService.LastPlayedMode.Type != GlobalGameType.Survival)
                {
                    SLogger.LogError(SLogger.LogComponents.GameConfiguration,
                        "After tutorial LastPlayedMode should be GlobalGameType.Survival");
                    var survivalMode =
                        _configurationService.Configuration.Modes.FirstOrDefault(
                            m => m.Type == GlobalGameType.Survival);
                    if (survivalMode == null)
                    {
                        SLogger.LogError(SLogger.LogComponents.GameConfiguration,
                            "Can't find a mode with GlobalGameType.Survival type");
                        ShowMainMenu();
                        return;
                    }

                    _configurationService.SetLastPlayedMode(survivalMode);
                }

                Play(_configurationService.LastPlayedMode);
            }
        }

        private void ViewControllerManagerOnStartMultiplayerGameSelected(GameConfigurationMode mode, pRoom room)
        {
            _toolsService.Initialize(GameMode.Multiplayer);
            // An owned survival room with the tutorial still enabled runs the tutorial first and
            // remembers the room, so PlayOwnedRoomsAfterTutorial can join it afterwards.
            if (_optionsService.Options.TutorialEnabled && mode.Type == GlobalGameType.OwnedRooms &&
                room.game_mode == pGameMode.SURVIVAL)
            {
                _ownedRoomsAfterTutorialInfo = new Couple<GameConfigurationMode, pRoom>(mode, room);
                PlayTutorial();
            }
            else
            {
                ValidateAndStartMultiplayerGame(mode, room);
            }
        }

        private void ViewControllerManagerOnStartSingleplayerGameSelected(GameType gameType)
        {
            // The selected type is saved to options and then read back to start the game, so the
            // stored value is what gets launched.
            _optionsService.SetLastGameType(gameType);
            _viewControllerManager.ClearAndRelease();

            // Single-player drops the online session and the cached session data before the game
            // starts.
            _processActionService.CloseSession();
            _account.ClearSession();
            _toolsService.Initialize(GameMode.Singleplayer);
            StartSingleplayerGame(_optionsService.Options.LastGameType);
        }

        private void ViewControllerManagerOnTeleportToFriendSelected(UserInfo userInfo)
        {
            // The friend's mode id is looked up in the configuration, and Play receives the user
            // so it joins that user's room.
            Play(_configurationService.GetModeById(userInfo.ModeId), false, userInfo);
        }

        #endregion

        #region Methods

        public void QuitToMainMenu()
        {
            // With a game running, QuitGame(true) is asked to end it; otherwise the menu is shown
            // directly.
            if (HasGameProcessController)
            {
                _gameProcessController.QuitGame(true);
            }
            else
            {
                ShowMainMenu();
            }
        }

        public void ShowMainMenu()
        {
            // Returns early when the menu is already showing, so repeated calls do nothing.
            if (_viewControllerManager.MainMenuController.IsShown)
            {
                return;
            }

            _crashWatcherService.CheckCrash(false);
            RequestUserInfo();

            // Whether a game existed is read before ReleaseGPC clears it, so the menu can reopen
            // the window the player came from.
            var isGameControllerCreated = HasGameProcessController;
            ReleaseGPC();
            // The menu prefers single-player only when offline and not coming back from the
            // tutorial.
            _viewControllerManager.MainMenuController.SetPreferSingleplayerMode(!_processActionService.IsOnline && !_tutorialStarted);
            ((IViewController) _viewControllerManager.MainMenuController).ShowView();
            if (isGameControllerCreated)
            {
                var lastSelectedMode = _configurationService.LastPlayedMode;
                switch (lastSelectedMode.Type)
                {
                    // After a single-player game the single-player window reopens, and after an
                    // owned-rooms game the owned-rooms window reopens; other modes show the plain
                    // menu.
                    case GlobalGameType.SingleplayerCreative:
                    case GlobalGameType.SingleplayerSurvival:
                        var gameType = lastSelectedMode.Type.ToGameTypeMapType().First;
                        _viewControllerManager.ShowSingleplayerWindow(gameType);
                        break;
                    case GlobalGameType.OwnedRooms:
                        _viewControllerManager.ShowOwnedRoomsWindow(true);
                        break;
                    default:
                        break;
                }
            }
        }

        protected virtual void OnQuitGame()
        {
            // Copies the delegate to a local first, so a handler removed on another thread between
            // the null check and the call cannot cause a null call.
            var handler = QuitGame;
            if (handler != null)
            {
                handler();
            }
        }

        #endregion

        #region Methods

        private void ClearViewStacksAndShowMainMenu()
        {
            // The view stack is cleared only when the main menu is not already on it; the modal
            // stack is always cleared.
            if (!_viewStack.Contains(_viewControllerManager.MainMenuController))
            {
                _viewStack.Clear();
                _spinnerController.Close(SpinnerPriority.High);
                ShowMainMenu();
            }

            _modalViewStack.Clear();
        }

        private void CreateGameProcessController(GameType gameType)
        {
            // Keeps a single controller: if one already exists it is kept and the requested game
            // type is ignored.
            if (HasGameProcessController)
            {
                return;
            }

            // The factory receives the game type's name, so each GameType can map to its own
            // controller.
            _gameProcessController = _gameProcessControllerFactory.Create(gameType.ToString());
            _gameProcessController.SetGameType(gameType);
            _gameProcessController.GameQuit += GameProcessControllerOnGameQuit;
            // GoToCreative is wired only for survival when the configuration offers a rentable or
            // renewable creative mode.
            if (PlayingSurvivalWithAvailableCreativeMode(gameType))
            {
                _gameProcessController.GoToCreative += GameProcessControllerOnGoToCreative;
            }

            if (gameType == GameType.Tutorial)
            {
                // For the Tutorial type, the factory result is cast to
                // TutorialGameProcessController to subscribe to its finish event.
                var tutorialGameProcessController = ((TutorialGameProcessController) _gameProcessController);
                tutorialGameProcessController.TutorialFinished += TutorialGameProcessControllerOnTutorialFinished;
            }
        }

        private void ForceJoinMap(pPlayer player, List<Vector2i> chunkPositions)
        {
            // The menu is closed before the rejoin. The spinner and view controllers are cleared
            // only after RejoinGame has created the controller and shown the progress bar.
            _viewControllerManager.MainMenuController.Close(false);

            RejoinGame(_optionsService.Options.LastGameType, player, chunkPositions);

            _spinnerController.Close(SpinnerPriority.High);
            _viewControllerManager.ClearAndRelease();
        }

        /// <summary>
        /// Swaps the skin for the default of the chosen gender only when all four checks pass: the
        /// current skin is for the other gender, the player never changed skin, a gender was given,
        /// and the skin is from the default pack. Example: a default male skin, never changed, with
        /// Female chosen returns the female default id; any failed check returns null.
        /// </summary>
        private long? GetSkinByGender(Gender gender)
        {
            var lastUsedSkin = _optionsService.Options.Skin;
            var isSkinWithWrongGender = _skinService.GetSkinGenderByProductId(lastUsedSkin) != gender;
            var hasNotChangedSkin = !_optionsService.Options.HasEverChangedSkin;
            var hasGender = gender != Gender.NotSpecified;

            var isSkinFromDefaultSkinPack = _skinService.IsSkinFromDefaultSkinPack(lastUsedSkin);
            long? skin = null;
            if (isSkinWithWrongGender &&
                hasNotChangedSkin &&
                hasGender &&
                isSkinFromDefaultSkinPack)
            {
                skin = _skinService.GetSkinIdByGender(gender);
            }

            return skin;
        }

        private void InviteUserRequest()
        {
            // Without a Facebook login, a dialog offers to log out; accepting it calls
            // ProcessLogout.
            if (_facebookService.IsLoggedIn)
            {
                _facebookService.InviteFriends();
            }
            else
            {
                _windowsService.DialogWindowController.ShowInviteFriendsWithoutFacebookDialog();
                _windowsService.DialogWindowController.Closed += InviteFriendsWithoutFacebookDialogOnClosed;
            }
        }

        /// <summary>
        /// Checks that the room fits the mode and that the mode belongs to the room's server. It
        /// returns true only when the game may start now.
        /// </summary>
        private bool IsGameValid(GameConfigurationMode mode, pRoom room, long userId)
        {
            SLogger.LogToReport(SLogger.LogComponents.GameConfiguration,
                $"ValidateAndStartMultiplayerGame: {mode}; room.game_mode: {room.game_mode}; room.id: {room.id}; userId: {userId}");

            // An owned room must not have a room id used by any configured mode, since configured
            // ids belong to public rooms.
            if (mode.Type == GlobalGameType.OwnedRooms)
            {
                var configModes = _configurationService.Configuration.Modes.Where(m => m.RoomId == room.id).ToList();
                if (configModes.Count > 0)
                {
                    SLogger.LogError(SLogger.LogComponents.OwnedRooms,
                        $"Trying to join a room in OwnedRooms mode with id: {room.id}\r\n{configModes.Aggregate(string.Empty, (current, gameConfigurationMode) => current + gameConfigurationMode + " || ")}");
                    ProblemReportSender.SendReportAProblem("Trying to join a room in OwnedRooms mode with id: " + room.id);
                    return false;
                }
            }
            else if (mode.Type == GlobalGameType.CreativeRenewable ||
                     mode.Type == GlobalGameType.CreativeRentable ||
                     mode.Type == GlobalGameType.Survival)
            {
                var configModes =
                    _configurationService.Configuration.Modes.Where(m => m.RoomId == room.id && m.Type == mode.Type)
                        .ToList();
                if (configModes.Count == 0)
                {
                    SLogger.LogError(SLogger.LogComponents.OwnedRooms,
                        $"Trying to join a room in non-OwnedRooms mode with id: {room.id}", true);
                    return false;
                }
            }

            // If the room lives on another server, a mode for that server is looked up, the client
            // reconnects to it, and the whole validation runs again. False is returned now because
            // any start happens later, in that callback. Example: a room with server_id 7 under a
            // mode for server 3 reconnects using the first mode found for server 7.
            if (room.server_id != mode.ServerId)
            {
                SLogger.LogError(
                    SLogger.LogComponents.GameConfiguration,
                    $"room.server_id {room.server_id} != mode.ServerId {mode}");

                ProblemReportSender.SendReportAProblem("room.server_id != mode.ServerId");

                mode = _configurationService.GetModesByServerId(room.server_id).FirstOrDefault();
                if (mode == null)
                {
                    SLogger.LogError(
                        SLogger.LogComponents.GameConfiguration,
                        $"Can't find a mode with serverId: {room.server_id} from pRoom.server_id");

                    ProblemReportSender.SendReportAProblem(
                        "Can't find a mode with serverId from pRoom.server_id");

                    // When no mode exists for the room's server, the player gets an "enter room
                    // failed" notification.
                    _viewControllerManager.ShowTopNotification(LangResources.Errors.EnterRoomFailed);
                    return false;
                }


                ReconnectToServer(mode, () => ValidateAndStartMultiplayerGame(mode, room, userId));

                return false;
            }


            return true;
        }

        private static void LogGenderAndAge(int age, Gender gender)
        {
            // Sends the chosen gender and age to analytics as strings and writes them to the local
            // log.
            var eventName = "SpecifyGenderAndAge";
            var parameters = new Dictionary<string, string>
            {
                {"Gender", gender.ToString()},
                {"Age", age.ToString()}
            };
            AnalyticsWrapper.LogEventWithParameters(eventName, parameters);

            SLogger.Log(SLogger.LogComponents.Options,
                () => "GenderAndAgeSpecified - gender: " + gender + "; age: " + age);
        }

        /// <summary>
        /// Used only while the application is in the Account state. Positive registers the email,
        /// Negative runs the normal login, and Neutral does nothing.
        /// </summary>
        private void OnEmailWindowClosed(WindowButtonType windowButtonType)
        {
            switch (windowButtonType)
            {
                case WindowButtonType.Positive:
                    _accountController.SendEmailRegisterAction();
                    break;

                case WindowButtonType.Negative:
                    _accountController.Login();
                    break;

                case WindowButtonType.Neutral:
                    break;

                default:
                    throw new ArgumentOutOfRangeException("windowButtonType", windowButtonType, null);
            }
        }

        private bool PlayingSurvivalWithAvailableCreativeMode(GameType gameType)
        {
            return gameType == GameType.Survival && _configurationService.Configuration.HasType(GameConfigurationType.Rentable, GameConfigurationType.Renewable);
        }

        private void PlayOwnedRoomsAfterTutorial()
        {
            // Without saved room info there is nothing to join, so the main menu is shown and the
            // error is logged.
            if (_ownedRoomsAfterTutorialInfo == null)
            {
                ShowMainMenu();
                SLogger.LogError("_ownedRoomsAfterTutorialInfo is null in TutorialGameProcessControllerOnTutorialFinished");
            }
            else
            {
                // Reconnects for the last played mode, then validates the saved room and clears
                // the saved info once the start has been attempted.
                ReconnectToServer(_configurationService.LastPlayedMode,
                    () =>
                    {
                        ValidateAndStartMultiplayerGame(_ownedRoomsAfterTutorialInfo.First,
                            _ownedRoomsAfterTutorialInfo.Second);
                        _ownedRoomsAfterTutorialInfo = null;
                    });
            }
        }

        private void PlaySelectedMode()
        {
            // Replays the menu's selected item with the update check skipped; used when the player
            // chooses to ignore a recommended update.
            Play(_viewControllerManager.MainMenuController.SelectedItem.GetValue<GameConfigurationMode>(), true);
        }

        private void PlayTutorial()
        {
            // Set before the session closes so ShowMainMenu sees the tutorial state if the
            // tutorial ends early.
            _tutorialStarted = true;
            _viewControllerManager.ClearAndRelease();

            _processActionService.CloseSession();
            StartSingleplayerGame(GameType.Tutorial);
        }

        private void ProcessSpinnerInterruptionInMultiplayerGame(WaitingType waitingType)
        {
            // Cancelling a teleport or restore leaves the map and quits to the menu while the
            // connection stays up. Cancelling anything else drops the session and shows the
            // connection problem dialog.
            if (waitingType == WaitingType.Teleporting || waitingType == WaitingType.Restoration)
            {
                _spinnerController.Show(WaitingType.Connecting, 3, SpinnerPriority.None);
                _processActionService.LeaveMapAction();
                _gameProcessController.QuitGame(true);
            }
            else
            {
                _processActionService.LeaveMapActionIgnoringAppState();
                _processActionService.CloseSession();
                ShowConnectionProblemDialog();
            }
        }

        private void ProcessSpinnerInterruptionInSingleplayerGame(WaitingType waitingType)
        {
            // In single-player, only a cancelled teleport or restore has an effect: it leaves the
            // map and clears session data.
            if (waitingType == WaitingType.Teleporting || waitingType == WaitingType.Restoration)
            {
                _gameProcessController.LeaveMap();
                _account.ClearSession();
            }
        }

        /// <summary>
        /// Prepares a multiplayer start. Tools, last mode and last game and map types are set
        /// first, so they are in place whether the callback runs now or after login. Online, the
        /// callback runs at once; otherwise it is queued for StartGameAfterLoginSucceeded and a
        /// spinner covers the wait.
        /// </summary>
        private void ReconnectToServer(GameConfigurationMode mode, Action callback)
        {
            SLogger.LogToReport(SLogger.LogComponents.Network, "ReconnectToServer: " + mode);

            _toolsService.Initialize(GameMode.Multiplayer);

            _configurationService.SetLastPlayedMode(mode);
            var gameInfo = mode.Type.ToGameTypeMapType();

            var gameType = gameInfo.First;
            SetLastGameAndMapType(gameType, gameInfo.Second);

            _processActionService.StartSession();
            if (_processActionService.IsOnline)
            {
                callback();
            }
            else
            {
                SLogger.LogToReport(SLogger.LogComponents.Network, $"Reconnecting callback is set for mode: {mode}");
                _callbackAfterReconnectToOtherServer = new Couple<GameConfigurationMode, Action>(mode, callback);
                _optionsService.SetLastConnectionGameType(gameInfo.First);
                _spinnerController.Show(WaitingType.None);
            }
        }

        private void RejoinGame(GameType gameType, pPlayer player, List<Vector2i> chunkPositions)
        {
            // Reuses an existing controller when one exists, since CreateGameProcessController
            // returns early in that case.
            CreateGameProcessController(gameType);

            _gameProcessController.RejoinMap(player, chunkPositions);
            _viewControllerManager.ShowProgressBarForGameMode(gameType, _configurationService.LastPlayedMode);
        }

        private void ReleaseGame()
        {
            if (!HasGameProcessController)
            {
                return;
            }

            // The controller goes back to the factory and the field is cleared, so
            // HasGameProcessController becomes false; a full garbage collection follows after the
            // game is torn down.
            _gameProcessControllerFactory.Release(_gameProcessController);
            _gameProcessController = null;
            GC.Collect();
        }

        private void ReleaseGPC()
        {
            if (HasGameProcessController)
            {
                // View controllers are reset before the game is released.
                _viewControllerManager.Reset();
                ReleaseGame();
            }
        }

        private void RequestUserInfo()
        {
            // Asks once, and only online and when options allow it; the flag is set before showing
            // so the prompt does not repeat.
            if (!_optionsService.Options.HasSpecifiedGenderAge && _processActionService.IsOnline && _optionsService.Options.ShouldAskGenderAge)
            {
                _optionsService.SetHasSpecifiedGenderAge(true);
                _viewControllerManager.ShowOptionsWindowAndHighlightItem(OptionsItemType.Nickname, false);
                _windowsService.GenderAgeSelectionWindowController.Closed += GenderAgeSelectionWindowControllerOnClosed;
                ((IViewController) _windowsService.GenderAgeSelectionWindowController).ShowView();
            }
        }

        private void SendNewUserInfoToServer(int age, Gender gender, long? skin)
        {
            // With no gender, a non-positive age and no skin there is nothing to update, so no
            // request is sent.
            if (gender == Gender.NotSpecified && age <= 0 && !skin.HasValue)
            {
                return;
            }

            _processActionService.UpdateUserAccountAction(null, skin, null, gender, age, null, null);
        }

        private void SetCamerasClearFlags(CameraClearFlags cameraClearFlags)
        {
            // The UI camera and the spinner share the same clear flags, so both are switched
            // together.
            Tools.UIRoot.Camera.clearFlags = cameraClearFlags;
            _spinnerController.SetClearFlags(cameraClearFlags);
        }

        private void SetLastGameAndMapType(GameType gameType, MapType? mapType)
        {
            _optionsService.SetLastGameType(gameType);
            // Only creative games store a map type; a missing one falls back to MapType.Original
            // and is logged.
            if (gameType != GameType.Creative)
            {
                return;
            }

            if (!mapType.HasValue)
            {
                mapType = MapType.Original;
                SLogger.Log(SLogger.LogComponents.GUI, () => "This isn't possible ItemOnClicked {mapType == null}");
            }

            _optionsService.SetLastMapType(mapType.Value);
        }

        private void ShowConnectionProblemDialog()
        {
            // The offline-mode dialog is used only when the last mode was single-player,
            // single-player survival is configured, and the player is on a map. Everything else
            // gets the three-button lost-connection dialog.
            if (_configurationService.LastPlayedMode.IsSingleplayer &&
                _configurationService.Configuration.HasMode(GlobalGameType.SingleplayerSurvival) &&
                _toolsService.ApplicationStateManager.PlayerOnMap)
            {
                ShowOfflineModeConnectionProblemDialog();
            }
            else
            {
                ShowLostConnectionDialog();
            }
        }

        private void ShowLostConnectionDialog()
        {
            // Queued to the main thread as a Connection task, since interruptions can be reported
            // from other threads and Unity UI must be touched on the main thread.
            _threadController.AddTaskToMainThread(
                () =>
                {
                    // In Unity -2 is SleepTimeout.SystemSetting, letting the device sleep again
                    // while the dialog waits.
                    Screen.sleepTimeout = -2;
                    _spinnerController.Close(SpinnerPriority.High);
                    _windowsService.ThreeButtonsDialogWindowController.Closed += LostConnectionDialogOnClosed;
                    _windowsService.ThreeButtonsDialogWindowController.ShowLostConnectionDialog();
                    _progressBarController.Close(false);
                },
                false,
                TaskType.Connection);
        }

        private void ShowOfflineModeConnectionProblemDialog()
        {
            _threadController.AddTaskToMainThread(
                () =>
                {
                    Screen.sleepTimeout = -2;
                    _spinnerController.Close(SpinnerPriority.High);
                    _windowsService.DialogWindowController.Closed += OfflineModeNoConnectionDialogWindowControllerOnClosed;
                    _windowsService.DialogWindowController.ShowOfflineModeNoConnectionDialog();
                },
                false,
                TaskType.Connection);
        }

        /// <summary>
        /// Saves the game type and mode to options and shows the progress bar at once. The delayed
        /// action then creates the controller, clears both view stacks and joins. A null mode, used
        /// for single-player, sends int.MinValue as the mode id.
        /// </summary>
        private void StartGame(GameType gameType, pRoom room, GameConfigurationMode mode, long friendId)
        {
            _optionsService.SetLastGameType(gameType);
            _optionsService.SetLastGameMode(room.game_mode);
            _optionsService.SetLastConnectionGameType(gameType);
            _viewControllerManager.ShowProgressBarForGameMode(gameType, mode);

            _delayedStartLauncher.PerformAction(() =>
            {
                var description = $"Start game mode: {gameType}" +
                                  (friendId == long.MinValue ? string.Empty : $" [friendId: {friendId}]") +
                                  "\r\n" + new System.Diagnostics.StackTrace().Dump(1000);
                SLogger.LogToReport(SLogger.LogComponents.Messages, description);
                AnalyticsWrapper.LogEventWithParameters("Game started", "Type", _optionsService.Options.LastGlobalGameType);

                // Depth clear flags are set before the game starts; the tutorial finish handler
                // restores SolidColor.
                SetCamerasClearFlags(CameraClearFlags.Depth);

                CreateGameProcessController(gameType);
                _viewStack.Clear();
                _modalViewStack.Clear();
                _gameProcessController.JoinMap(room, mode != null ? mode.Id : int.MinValue, friendId);
            });
        }

        /// <summary>
        /// Runs and clears the queued start, returning true so the caller skips its usual
        /// post-login flow. Nothing runs while the server still has the player on a map.
        /// </summary>
        private bool StartGameAfterLoginSucceeded(bool isOnMap = false)
        {
            if (!isOnMap && _callbackAfterReconnectToOtherServer != null)
            {
                _callbackAfterReconnectToOtherServer.Second();
                SLogger.LogToReport(SLogger.LogComponents.Network,
                    $"Callback is invoked for mode: {_callbackAfterReconnectToOtherServer.First}. Current Server {_configurationService.Server}");
                _callbackAfterReconnectToOtherServer = null;
                return true;
            }

            return false;
        }

        private void StartMultiplayerGame(GameConfigurationMode gameMode, pRoom room, long friendId = long.MinValue)
        {
            var gameType = room.game_mode.ToGameType();
            SLogger.LogToReport(SLogger.LogComponents.Messages, $"gameType: {gameType}; room.Id: {room.id}; friendId: {friendId}");

            // Room ids 0 and int.MinValue are refused and the player is returned to the menu.
            if (room.id == 0 || room.id == int.MinValue)
            {
                SLogger.LogError($"room.id: {room.id} for GameType: {gameType} with friendId: {friendId}", true);
                ShowMainMenu();
                return;
            }

            StartGame(gameType, room, gameMode, friendId);
        }

        private void StartSingleplayerGame(GameType gameType)
        {
            // Only single-player game types are accepted; single-player starts use a default room
            // and no target user.
            if (gameType.IsSinglePlayer())
            {
                StartGame(gameType, new pRoom().Default(), null, long.MinValue);
            }
            else
            {
                SLogger.LogError($"Given GameType: {gameType} isn't SinglePlayer");
                ShowMainMenu();
            }
        }

        private void TeleportToUserInAnotherGameMode(UserInfo userInfo)
        {
            // The delegate is declared as null first so the lambda can refer to itself and
            // unsubscribe after the first MapLeft.
            Action<bool> action = null;
            action = (a) =>
            {
                _processEventService.MapLeft -= action;

                // The friend's mode type is looked up, and the first configured mode of that type
                // is played with the friend as target; if none matches, nothing starts.
                var mode = _configurationService.GetModeById(userInfo.ModeId);
                var options = _configurationService.Configuration.Modes.FirstOrDefault(m => m.Type == mode.Type);
                if (options != null)
                {
                    Play(options, true, userInfo);
                }
            };

            _processEventService.MapLeft += action;
        }

        private void ValidateAndStartMultiplayerGame(GameConfigurationMode mode, pRoom room, long userId = long.MinValue)
        {
            // Switches to multiplayer and clears the menus only after validation passes; an
            // invalid room leaves the current views as they are.
            if (IsGameValid(mode, room, userId))
            {
                _toolsService.Initialize(GameMode.Multiplayer);
                _viewControllerManager.ClearAndRelease();
                StartMultiplayerGame(mode, room, userId);
            }
        }

        #endregion

        /// <summary>
        /// Returns true when the player must not continue, after showing the matching window.
        /// Maintenance wins over updates. None never blocks, Recommended blocks unless skipped, and
        /// every other urgency blocks. Example: Recommended with skip true returns false; Critical
        /// returns true and opens the update window.
        /// </summary>
        public bool IsUpdateOrMaintenanceNeeded(GameConfigurationServer server, bool skipRecommendedUpdateCheck = false)
        {
            if (server.ServerMaintenance.Enabled)
            {
                ProcessServerMaintenanceEnabled(server.ServerMaintenance.Info);
                return true;
            }

            switch (server.UpdateUrgency)
            {
                case ClientUpdateUrgency.None:
                    return false;

                case ClientUpdateUrgency.Recommended:
                    if (skipRecommendedUpdateCheck)
                    {
                        return false;
                    }
                    break;

                default:
                    break;
            }

            ProcessApplicationUpdateNeeded(server.UpdateUrgency, server.UpdateInfo);
            return true;
        }

        #region Maintenance

        private void ProcessServerMaintenanceEnabled(LocalizationCaptions serverMaintenanceUpdateInfo)
        {
            // The high-priority spinner closes so the maintenance window is not covered.
            _spinnerController.Close(SpinnerPriority.High);
            _windowsService.UpdateWindowController.ShowServerMaintenanceInfo(serverMaintenanceUpdateInfo);
            _windowsService.UpdateWindowController.Closed += ServerMaintenanceWindowControllerOnClosed;
        }

        private void ServerMaintenanceWindowControllerOnClosed(WindowButtonType windowButtonType, ClientUpdateUrgency updateUrgency)
        {
            // Whichever button is pressed, the session closes; Negative also opens the maintenance
            // URL when one is set.
            _processActionService.CloseSession();
            if (windowButtonType == WindowButtonType.Negative && !string.IsNullOrEmpty(ServerMaintenance.DiscordUrl))
            {
                Application.OpenURL(ServerMaintenance.DiscordUrl);
            }
        }

        #endregion

        #region ApplicationUpdate

        private void ProcessApplicationUpdateNeeded(ClientUpdateUrgency clientUpdateUrgency, LocalizationCaptions updateInfo)
        {
            SLogger.Log(SLogger.LogComponents.GameConfiguration,
                () =>
                    string.Format("{0} update from Main Menu", clientUpdateUrgency));

            // Only Recommended and Critical show the update window; any other urgency is logged as
            // an exception and nothing is shown.
            _spinnerController.Close(SpinnerPriority.High);
            switch (clientUpdateUrgency)
            {
                case ClientUpdateUrgency.Recommended:
                case ClientUpdateUrgency.Critical:
                    _windowsService.UpdateWindowController.ShowUpdateInfo(clientUpdateUrgency, updateInfo);
                    _windowsService.UpdateWindowController.Closed += UpdateWindowControllerOnClosed;
                    break;

                default:
                    SLogger.LogException(SLogger.LogComponents.GameConfiguration,
                        new ArgumentOutOfRangeException(string.Format("clientUpdateUrgency is: {0}", clientUpdateUrgency)));
                    break;
            }
        }

        private void UpdateWindowControllerOnClosed(WindowButtonType windowButtonType,
            ClientUpdateUrgency clientUpdateUrgency)
        {
            _windowsService.UpdateWindowController.Closed -= UpdateWindowControllerOnClosed;

            switch (windowButtonType)
            {
                case WindowButtonType.Positive:
                    // Positive opens the market page and then quits the application.
                    Application.OpenURL(Constants.MarketURL);
                    OnQuitGame();
                    break;

                case WindowButtonType.Negative:
                    // Negative shows the update-problem report; when it closes, the update window
                    // reappears.
                    _reportProblemWindowController.ShowUpdateProblem();
                    _reportProblemWindowController.Closed += ReportProblemWindowControllerOnClosed;
                    break;

                case WindowButtonType.Neutral:
                    switch (clientUpdateUrgency)
                    {
                        // Dismissing a Recommended update goes on to play the selected mode.
                        // Dismissing a Critical one returns to the menu and closes the session
                        // only if the server still demands Critical.
                        case ClientUpdateUrgency.Recommended:
                            PlaySelectedMode();
                            break;

                        case ClientUpdateUrgency.Critical:
                            if (_configurationService.Server.UpdateUrgency == ClientUpdateUrgency.Critical)
                            {
                                _processActionService.CloseSession();
                                QuitToMainMenu();
                            }
                            break;

                        default:
                            SLogger.LogError(SLogger.LogComponents.GameConfiguration,
                                "This shouldn't happen! clientUpdateUrgency isn't Recommended or Critical");
                            break;
                    }
                    break;

                default:
                    SLogger.LogException(SLogger.LogComponents.GameConfiguration,
                        new ArgumentOutOfRangeException("windowButtonType"));
                    break;
            }
        }

        private void ReportProblemWindowControllerOnClosed(WindowButtonType windowButtonType, string inputText)
        {
            _reportProblemWindowController.Closed -= ReportProblemWindowControllerOnClosed;

            ((IViewController) _windowsService.UpdateWindowController).ShowView();
            _windowsService.UpdateWindowController.Closed += UpdateWindowControllerOnClosed;
        }

        #endregion

        #region EmailWindow

        public void ShowEmailLoginWindow(IMultipleInputWindowViewModel model = null)
        {
            // The form is prefilled with the last stored email, and a model passed back after
            // failed validation restores the entered values and errors.
            _windowsService.MultipleInputWindowController.ShowEmailLogin(model, _optionsService.Options.UserAuthEmail);
            _windowsService.MultipleInputWindowController.Closed += EmailLoginWindowControllerOnClosed;
        }

        private void ShowEmailRegistrationWindow(IMultipleInputWindowViewModel model = null)
        {
            _windowsService.MultipleInputWindowController.ShowEmailRegistration(model);
            _windowsService.MultipleInputWindowController.Closed += EmailRegistrationWindowControllerOnClosed;
        }

        private void EmailLoginWindowControllerOnClosed(WindowButtonType windowButtonType,
            IMultipleInputWindowViewModel model)
        {
            _windowsService.MultipleInputWindowController.Closed -= EmailLoginWindowControllerOnClosed;
            switch (windowButtonType)
            {
                case WindowButtonType.Positive:
                    // Input is trimmed; a failed email check and an empty password set separate
                    // error flags, which can be combined.
                    string email = model.FirstInputText.Trim();
                    string password = model.SecondInputText.Trim();

                    var errors = MultipleInputWindowController.Errors.Ok;
                    if (!MailService.CheckEmail(email))
                    {
                        errors |= MultipleInputWindowController.Errors.First;
                    }

                    if (string.IsNullOrEmpty(password))
                    {
                        errors |= MultipleInputWindowController.Errors.Second;
                    }

                    if (errors == MultipleInputWindowController.Errors.Ok)
                    {
                        _optionsService.SetUserAuthEmail(email);
                        _account.AuthNickname = _optionsService.Options.Nickname;
                        _account.AuthPassword = password;

                        // In the Account state the email login runs through OnEmailWindowClosed.
                        // Elsewhere a logged-in user is logged out first, and otherwise a new
                        // email session starts.
                        if (_toolsService.ApplicationStateManager.IsCurrentApplicationStateEqualTo(ApplicationState
                            .Account))
                        {
                            OnEmailWindowClosed(WindowButtonType.Positive);
                        }
                        else
                        {
                            if (_account.IsLoggedIn)
                            {
                                _accountController.ProcessLogout();
                            }
                            else
                            {
                                _optionsService.SetLastSessionType(SessionType.Email);
                                _processActionService.StartSession();
                            }
                        }
                    }
                    else
                    {
                        // Invalid input reopens the same form with the entered values and error
                        // flags.
                        model.Initialize(email, password, null, errors);
                        ShowEmailLoginWindow(model);
                    }
                    break;

                case WindowButtonType.Neutral:
                    // Neutral switches to the registration form.
                    ShowEmailRegistrationWindow();
                    break;

                case WindowButtonType.Negative:
                    // Negative in the Account state runs the normal login; elsewhere it only
                    // refreshes the main menu.
                    if (_toolsService.ApplicationStateManager.IsCurrentApplicationStateEqualTo(ApplicationState.Account))
                    {
                        OnEmailWindowClosed(WindowButtonType.Negative);
                    }
                    else
                    {
                        _viewControllerManager.MainMenuController.Update();
                    }
                    break;
            }
        }

        private void EmailRegistrationWindowControllerOnClosed(WindowButtonType windowButtonType,
            IMultipleInputWindowViewModel model)
        {
            _windowsService.MultipleInputWindowController.Closed -= EmailRegistrationWindowControllerOnClosed;

            switch (windowButtonType)
            {
                case WindowButtonType.Positive:
                    string email = model.FirstInputText.Trim();
                    string password = model.SecondInputText.Trim();

                    var errors = MultipleInputWindowController.Errors.Ok;
                    if (!MailService.CheckEmail(email))
                    {
                        errors |= MultipleInputWindowController.Errors.First;
                    }

                    if (string.IsNullOrEmpty(password))
                    {
                        errors |= MultipleInputWindowController.Errors.Second;
                    }

                    if (errors == MultipleInputWindowController.Errors.Ok)
                    {
                        // The credentials are stored before the state decides the next step, so
                        // both registration paths read the same values.
                        _account.AuthNickname = _optionsService.Options.Nickname;
                        _account.AuthPassword = password;
                        _optionsService.SetUserAuthEmail(email);

                        if (_toolsService.ApplicationStateManager.IsCurrentApplicationStateEqualTo(ApplicationState.Account))
                        {
                            OnEmailWindowClosed(windowButtonType);
                        }
                        else
                        {
                            _accountController.ProcessLogout();
                        }
                    }
                    else
                    {
                        model.Initialize(email, password, null, errors);
                        ShowEmailRegistrationWindow(model);
                    }
                    break;

                default:
                    // Neutral and Negative share this branch: forwarded to OnEmailWindowClosed in
                    // the Account state, otherwise the menu refreshes.
                    if (_toolsService.ApplicationStateManager.IsCurrentApplicationStateEqualTo(ApplicationState.Account))
                    {
                        OnEmailWindowClosed(windowButtonType);
                    }
                    else
                    {
                        _viewControllerManager.MainMenuController.Update();
                    }
                    break;
            }
        }

        #endregion
    }
}
