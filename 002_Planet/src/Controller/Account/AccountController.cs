/*
 * Drives the player's account lifecycle: it picks Facebook, email or guest login from the last
 * saved session type, registers when credentials are missing, restores sessions, logs out and logs
 * back in, and reacts to server results. Requests go out through the process action service. Their
 * outcomes come back only as events from the process event service and the Facebook service, so
 * most of the logic sits in handlers that choose the next step. Saved credentials and session type
 * live in the options service, while the live session, coins and registration guard live in the
 * account object, and both are brought into step after each server update. Modal windows are
 * shared controllers whose Closed events are hooked around each show, and each close handler
 * removes itself on entry so that a later window's close does not run it again.
 */
namespace Planet.Controller.Account
{
    using System;
    using System.Linq;

    using Crosstales.BWF;
    using Crosstales.BWF.Model;

    using Planet.Controller.Shared.Options;
    using Planet.Controller.Shared.Spinner;
    using Planet.Controller.Shared.Windows.DailyBonusWindow;
    using Planet.Enums;
    using static Planet.Enums.LangResources;
    using Planet.Enums.View;
    using Planet.Model.Options;
    using Planet.Scripts.Enums.View;
    using Planet.Service.Configuration;
    using Planet.Service.CrashWatcher;
    using Planet.Service.Facebook;
    using Planet.Service.Network;
    using Planet.Service.Notification;
    using Planet.Service.Options;
    using Planet.Service.Store;
    using Planet.Service.Tools;
    using Planet.Service.TopNotification;
    using Planet.Tools;
    using Planet.Tools.Extensions;
    using protocol;

    using UnityEngine;

    using Screen = UnityEngine.Screen;

    internal class AccountController : IAccountController
    {
        #region Field Members
        /// <summary>
        /// Fixed ids let each update cancel the previously scheduled bonus or come-back
        /// notification before sending a new one under the same id, so at most one of each is
        /// pending.
        /// </summary>
        private const int BonusNotificationDefaultId = 123;
        private const int ComeBackNotificationDefaultId = 124;
        /// <summary>
        /// Bonus time below this (10000 ms, ten seconds) is not worth a notification, and
        /// UpdateBonusNotifications returns early, leaving any pending one in place.
        /// </summary>
        private const int MinBonusNotificationIntervalInMilliseconds = 10000;

        private readonly IAccount             _account;
        private readonly IConfigurationService _configurationService;
        private readonly ICrashWatcherService   _crashWatcherService;
        private readonly IDailyBonusWindowController _dailyBonusWindowController;
        private readonly IDelayedStartLauncher  _delayedStartLauncher;
        private readonly IFacebookService   _facebookService;
        private readonly IFirebaseNotificationService _firebaseNotificationService;
        private readonly IOptionsController       _optionsController;
        private readonly IOptionsService    _optionsService;
        private readonly IProcessActionService  _processActionService;
        private readonly ISpinnerController  _spinnerController;
        private readonly IStoreService    _storeService;
        private readonly IToolsService    _toolsService;
        private readonly ITopNotificationService _topNotificationService;
        private readonly Service.ModalWindowsService.IWindowsService _windowsService;

        /// <summary>
        /// Starts true and is only ever set to false here, when a Facebook or email login path is
        /// taken; DialogWindowControllerOnClosed uses it to decide whether to log out of Facebook.
        /// </summary>
        private bool _isGuest = true;
        /// <summary>
        /// Set by ProcessFBLogin so that, once the logout it triggers succeeds, the logout handler
        /// starts a Facebook login instead of an email register; it is cleared at the end of that
        /// handler.
        /// </summary>
        private bool _needLoginWithFacebook;
        /// <summary>
        /// Set when a guest later signs into Facebook. ProcessMainMenuShown then logs out, and the
        /// logout handler sends a Facebook register action instead of taking its normal path.
        /// </summary>
        private bool _reloginWithFacebook;
        /// <summary>
        /// Holds the old and new nickname from the server between the NicknameCorrected event and
        /// the dialog that shows them; it is set to null once shown.
        /// </summary>
        private Couple<string, string> _correctedNicknameValues;

        /// <summary>
        /// True when no usable guest credentials are saved. ResetSessionInfo writes exactly these
        /// values (empty key, id -1), so after a reset the guest path registers a new guest before
        /// logging in.
        /// </summary>
        private bool IsGuestRegisterDataEmpty
        {
            get
            {
                return _optionsService.Options.UserAuthKey.Equals(string.Empty) || _optionsService.Options.UserAuthId == -1;
            }
        }
        #endregion
        #region Constructors

        /// <summary>
        /// Wires this controller into the options controller, the process action service and the
        /// process event service; the event service is only used to subscribe and is not stored.
        /// </summary>
        public AccountController(
            IProcessActionService processActionService,
            IProcessEventService processEventService,
            IOptionsService optionsService,
            IAccount account,
            ISpinnerController spinnerController,
            IConfigurationService configurationService,
            IToolsService toolsService,
            Service.ModalWindowsService.IWindowsService windowsService,
            IFacebookService facebookService,
            IDelayedStartLauncher delayedStartLauncher,
            IStoreService storeService,
            ICrashWatcherService crashWatcherService,
            ITopNotificationService topNotificationService,
            IFirebaseNotificationService firebaseNotificationService,
            IDailyBonusWindowController dailyBonusWindowController,
            IOptionsController optionsController)
        {
            _optionsService = optionsService;
            _account = account;
            _spinnerController = spinnerController;
            _configurationService = configurationService;
            _toolsService = toolsService;
            _windowsService = windowsService;
            _facebookService = facebookService;
            _delayedStartLauncher = delayedStartLauncher;

            _storeService = storeService;
            _crashWatcherService = crashWatcherService;
            _topNotificationService = topNotificationService;
            _firebaseNotificationService = firebaseNotificationService;
            _optionsController = optionsController;
            _processActionService = processActionService;
            _optionsController.NicknameClicked += OptionsControllerOnNicknameClicked;
            _optionsController.PasswordChanged += OptionsControllerOnPasswordChanged;
            _optionsController.ConnectionRequired += OptionsControllerOnConnectionRequired;

            _processActionService.RequiredGameStateProblem += ProcessActionServiceOnRequiredGameStateProblem;
            _processActionService.SessionInterrupted += ProcessActionServiceOnSessionInterrupted;
            _processActionService.UDTDllNotFound += ProcessActionServiceOnUDTDllNotFound;

            processEventService.ActionFailed += ProcessEventServiceOnActionFailed;
            processEventService.ActionSucceeded += ProcessEventServiceOnActionSucceeded;
            processEventService.LoginFailed += ProcessEventServiceOnLoginFailed;
            processEventService.LogoutSucceeded += ProcessEventServiceOnLogoutSucceeded;
            processEventService.RegisterSucceeded += ProcessEventServiceOnRegisterSucceeded;
            processEventService.RegisterFailed += ProcessEventServiceOnRegisterFailed;
            processEventService.BonusGrantedEvent += ProcessEventServiceOnBonusGrantedEvent;
            processEventService.RemoteLogout += ProcessEventServiceOnRemoteLogout;
            processEventService.UserAccountUpdated += ProcessEventServiceOnUserAccountUpdated;
            processEventService.RestoreSessionFailed += ProcessEventServiceOnRestoreSessionFailed;
            processEventService.NicknameCorrected += ProcessEventServiceOnNicknameCorrectedEvent;
            processEventService.ShopDataEvent += ProcessEventServiceOnShopDataEvent;
            processEventService.SetupProtocolSucceeded += ProcessEventServiceOnSetupProtocolSucceeded;

            _dailyBonusWindowController = dailyBonusWindowController;

            // Seeds the account with the coins saved in options, so a value exists before the
            // server sends account data.
            _account.SetCoins(_optionsService.Options.Coins);
        }
        #endregion
        #region Other Members
        /// <summary>
        /// Raised when the user picks the negative button on a login, register or remote-logout
        /// error dialog.
        /// </summary>
        public event Action QuitGame;

        /// <summary>
        /// Entry point for logging in; it branches on the session type saved in options. The
        /// high-priority spinner stays until a High close from the login success, login failure,
        /// register failure or restore success paths.
        /// </summary>
        public void Login()
        {
            _spinnerController.Show(WaitingType.None, (int) SpinnerLifeTimeAmount.UntilSomethingHappens,
                SpinnerPriority.High);

            switch (_optionsService.Options.LastSessionType)
            {
                case SessionType.Facebook:
                    _isGuest = false;
                    // Whichever of these three handlers fires first removes all three, so repeated
                    // Login calls do not stack subscriptions once a result arrives.
                    _facebookService.FacebookLoginSucceeded += FacebookServiceOnFacebookLoginSucceeded;
                    _facebookService.FacebookLoginFailed += FacebookServiceOnFacebookLoginFailed;
                    _facebookService.FacebookAlreadyLogin += FacebookServiceOnFacebookAlreadyLogin;
                    _facebookService.Login();
                    break;
                case SessionType.Email:
                    _isGuest = false;
                    // Sends the saved auth id and key; a rejected account comes back through
                    // ProcessEventServiceOnLoginFailed.
                    Login(pCredentialsType.EMAIL);
                    break;
                case SessionType.None:
                case SessionType.Guest:
                    // None and Guest both take the guest path, which registers a new guest when no
                    // credentials are saved and logs in otherwise.
                    RegisterAndLoginAsGuest();
                    break;
            }
        }
        
        /// <summary>
        /// Switches to Facebook by logging out first. The flag makes the logout handler start a
        /// Facebook login, but only when the saved session type is Facebook or Email, because the
        /// Guest and None branch does not read it.
        /// </summary>
        public void ProcessFBLogin()
        {
            _needLoginWithFacebook = true;
            ProcessLogout();
        }

        /// <summary>
        ///     Performs initial actions when login succeeded.
        ///     Updates all resources that were received from the server.
        /// </summary>
        public void ProcessLoginSucceeded(pUserAccount userAccountInfo, long sessionSecret)
        {
            // Loads store data, updates the account and options, sends the push token and the
            // current language, and only then closes the spinner.
            ProcessLogin(userAccountInfo, sessionSecret);
            _spinnerController.Close(SpinnerPriority.High);
            // Both notification schedules are refreshed on every successful login, from the bonus
            // time the account has just received.
            UpdateBonusNotifications();
            UpdateComeBackNotifications();
            // In single-player mode the shop request, analytics event and Facebook subscription
            // below are skipped.
            if (_toolsService.IsSingleplayerMode)
            {
                return;
            }
            SLogger.Log(
                SLogger.LogComponents.Network,
                () => "ProcessEventServiceOnLoginSucceeded - userAccountInfo.user_id: " + userAccountInfo.user.id);
            // Requests the daily bonus shop. The reply comes back through
            // ProcessEventServiceOnShopDataEvent, which ignores shops with any other id.
            _processActionService.GetShopDataAction(_toolsService.SetupProtocolSettings.DailyBonusShopId);
            _reloginWithFacebook = false;

            // Any session type other than Facebook, Email included, is logged as a guest login.
            AnalyticsWrapper.LogEvent(
                _optionsService.Options.LastSessionType == SessionType.Facebook
                    ? "LoginAsFacebook"
                    : "LoginAsGuest");

            if (!DeviceInfo.FacebookDisabled)
            {
                // Only a guest session listens for a later Facebook sign-in, so that the next main
                // menu can log out and re-register with Facebook. Both events go to one handler,
                // which removes both subscriptions.
                if (_optionsService.Options.LastSessionType.Equals(SessionType.Guest))
                {
                    _facebookService.FacebookLoginSucceeded += OnFacebookLoginSucceeded;
                    _facebookService.FacebookAlreadyLogin += OnFacebookLoginSucceeded;
                }
            }
        }

        /// <summary>
        /// Sends the logout request and clears the saved login state in options. The next step is
        /// chosen in ProcessEventServiceOnLogoutSucceeded when the server confirms.
        /// </summary>
        public void ProcessLogout()
        {
            _spinnerController.Show(WaitingType.None, (int)SpinnerLifeTimeAmount.Server, SpinnerPriority.None);
            
            _processActionService.LogoutAction();
            _optionsService.LogOut();
        }

        /// <summary>
        /// Called when the main menu appears. If a guest has since signed into Facebook, this
        /// starts the logout that leads to Facebook registration.
        /// </summary>
        public void ProcessMainMenuShown()
        {
            if (_reloginWithFacebook)
            {
                ProcessLogout();
            }
        }

        /// <summary>
        /// Same account setup as a fresh login, but without notifications, shop request or
        /// analytics. The re-login flag is cleared only when the player is not on the map, so a
        /// pending Facebook switch is kept while on the map.
        /// </summary>
        public void ProcessRestoreSessionSucceeded(pUserAccount userAccountInfo, bool isOnMap, long sessionSecret)
        {
            ProcessLogin(userAccountInfo, sessionSecret);
            _spinnerController.Close(SpinnerPriority.High);
            if (_toolsService.ApplicationStateManager.PlayerOnMap)
            {
                return;
            }
            _reloginWithFacebook = false;
        }

        /// <summary>
        /// Closes the normal-priority spinner and sends an email register with the nickname and
        /// password held on the account, plus the email, language and device identifier from
        /// options.
        /// </summary>
        public void SendEmailRegisterAction()
        {
            _spinnerController.Close(SpinnerPriority.None);
            _processActionService.EmailRegisterAction(
                _account.AuthNickname,
                _optionsService.Options.UserAuthEmail,
                _optionsService.Options.CurrentLanguage,
                _optionsService.Options.UniqueIdentifier,
                _account.AuthPassword);
            // Drops the password from the account right after sending, so a later call sends null
            // unless the password is set again.
            _account.AuthPassword = null;
        }

        /// <summary>
        /// Copies server account data into the account, then mirrors coins, nickname and skin into
        /// options so they persist. sessionSecret stays null for plain account updates and is
        /// passed through as such.
        /// </summary>
        private void UpdateAccount(pUserAccount userAccountInfo, long? sessionSecret = null)
        {
            _account.UpdateInfo(userAccountInfo, sessionSecret);
            _optionsService.SetCoins(_account.Coins);
            _optionsService.SetNickname(_account.PlayerName);
            _optionsService.SetSkin(_account.Skin);
            _spinnerController.Close(SpinnerPriority.None);

            // Refreshes the options screen only when it is open, so its values match the new
            // account data.
            if (_optionsController.IsShown)
            {
                _optionsController.Refresh();
            }
        }

        /// <summary>
        /// Runs after the invalid-password message shown for EMAIL_CHANGE_PENDING and reopens the
        /// password input.
        /// </summary>
        private void ChangeUserAuthPasswordErrorWindowOnClosed()
        {
            _windowsService.MessageWindowController.Closed -= ChangeUserAuthPasswordErrorWindowOnClosed;
            _optionsController.ShowUserAuthPasswordInputWindow();
        }

        /// <summary>
        /// After the check-email message from a successful register action, this restarts the login
        /// flow from the saved session type.
        /// </summary>
        private void CheckEmailMessageOnClosed()
        {
            _windowsService.MessageWindowController.Closed -= CheckEmailMessageOnClosed;
            Login();
        }

        /// <summary>
        /// Shared close handler for login, register and remote-logout error dialogs. A non-guest
        /// session is logged out of Facebook whichever button was pressed.
        /// </summary>
        private void DialogWindowControllerOnClosed(WindowButtonType windowButtonType)
        {
            if (!_isGuest)
            {
                _facebookService.Logout();
            }
            _windowsService.DialogWindowController.Closed -= DialogWindowControllerOnClosed;
            switch (windowButtonType)
            {
                // Positive retries the whole login, Negative raises QuitGame and Neutral leaves
                // things as they are. Any other value throws.
                case WindowButtonType.Positive:
                    Login();
                    break;
                case WindowButtonType.Negative:
                    OnQuitGame();
                    break;
                default:
                    throw new ArgumentOutOfRangeException("windowButtonType");
                case WindowButtonType.Neutral:
                    break;
            }
        }

        /// <summary>
        /// Close handler for register-related error messages; it retries login from the saved
        /// session type.
        /// </summary>
        private void ErrorMessageWindowOnClosed()
        {
            _windowsService.MessageWindowController.Closed -= ErrorMessageWindowOnClosed;
            Login();
        }

        /// <summary>
        /// Facebook reports an existing session, so login goes straight to the server with Facebook
        /// credentials and skips registration; Login also saves Facebook as the session type.
        /// </summary>
        private void FacebookServiceOnFacebookAlreadyLogin()
        {
            Login(pCredentialsType.FACEBOOK);
            _facebookService.FacebookLoginSucceeded -= FacebookServiceOnFacebookLoginSucceeded;
            _facebookService.FacebookLoginFailed -= FacebookServiceOnFacebookLoginFailed;
            _facebookService.FacebookAlreadyLogin -= FacebookServiceOnFacebookAlreadyLogin;
        }

        /// <summary>
        /// Clears saved credentials and falls back to guest. With no guest data left after the
        /// reset, the guest path registers a new guest.
        /// </summary>
        private void FacebookServiceOnFacebookLoginFailed()
        {
            ResetSessionInfo();
            _facebookService.FacebookLoginSucceeded -= FacebookServiceOnFacebookLoginSucceeded;
            _facebookService.FacebookLoginFailed -= FacebookServiceOnFacebookLoginFailed;
            _facebookService.FacebookAlreadyLogin -= FacebookServiceOnFacebookAlreadyLogin;
            RegisterAndLoginAsGuest();
        }

        /// <summary>
        /// Starts Facebook registration with the Facebook user id and token. The logout handler
        /// also calls this directly for the guest-to-Facebook switch.
        /// </summary>
        private void FacebookServiceOnFacebookLoginSucceeded()
        {
            _facebookService.FacebookLoginSucceeded -= FacebookServiceOnFacebookLoginSucceeded;
            _facebookService.FacebookLoginFailed -= FacebookServiceOnFacebookLoginFailed;
            _facebookService.FacebookAlreadyLogin -= FacebookServiceOnFacebookAlreadyLogin;
            // RegistrationStarted guards against a second register request. It is cleared by
            // register success, register failure and an interrupted session.
            if (_account.RegistrationStarted)
            {
                SLogger.LogError(SLogger.LogComponents.Network, "FacebookServiceOnFacebookLoginSucceeded invoke twice", true);
                return;
            }
            _account.RegistrationStarted = true;
            _processActionService.FacebookRegisterAction(
                _facebookService.UserId,
                _optionsService.Options.FacebookName,
                _facebookService.Token,
                _optionsService.Options.UniqueIdentifier,
                _optionsService.Options.CurrentLanguage);
        }

        /// <summary>
        /// Handles the nickname-change input opened from options or reopened after a failed check.
        /// </summary>
        private void NicknameChangeInputWindowOnClosed(WindowButtonType windowButtonType, string name)
        {
            _windowsService.InputWindowController.Closed -= NicknameChangeInputWindowOnClosed;
            if (windowButtonType != WindowButtonType.Positive)
            {
                return;
            }
            // When offline, this offers the no-connection dialog. Its negative button starts a
            // session and any other button drops the change.
            if (!_processActionService.IsOnline)
            {
                _windowsService.DialogWindowController.Closed += OfflineModeConnectionDialogOnClosed;
                _windowsService.DialogWindowController.ShowOfflineModeNoConnectionDialog();
                return;
            }
            // A failed check shows an error message whose close reopens this input; an unchanged
            // name sends nothing.
            if (!CheckIfNicknamePlausible(name, ShowNicknameChangeInputWindow) 
                || _optionsService.Options.Nickname == name)
            {
                return;
            }
            // Sends only the new name; the other fields go as null, NotSpecified or 0.
            _processActionService.UpdateUserAccountAction(name, null, null, Gender.NotSpecified, 0);
        }

        /// <summary>
        /// Negative opens options at the nickname item so the user can change the corrected name.
        /// </summary>
        private void NicknameCorrectedDialogWindowControllerOnClosed(WindowButtonType windowButtonType)
        {
            _windowsService.DialogWindowController.Closed -= NicknameCorrectedDialogWindowControllerOnClosed;
            if (windowButtonType == WindowButtonType.Negative)
            {
                _optionsController.ShowAndOpenClickableItem(false, OptionsItemType.Nickname);
            }
        }

        /// <summary>
        /// Cancel blanks the name instead of skipping the check. An empty name can never pass, so
        /// the error message's close reopens the input and the user stays in this loop until a name
        /// passes.
        /// </summary>
        private void NicknameInputAfterRegisterFailedOnClosed(WindowButtonType windowButtonType, string name)
        {
            _windowsService.InputWindowController.Closed -= NicknameInputAfterRegisterFailedOnClosed;
            if (windowButtonType != WindowButtonType.Positive)
            {
                name = string.Empty;
            }
            if (CheckIfNicknamePlausible(name, ReturnToUsernameInputWindowAfterRegisterFailed))
            {
                RegisterGuest(name);
            }
        }

        /// <summary>
        /// Only the negative button reconnects; it shows the connecting spinner and starts a
        /// session.
        /// </summary>
        private void OfflineModeConnectionDialogOnClosed(WindowButtonType buttonType)
        {
            _windowsService.DialogWindowController.Closed -= OfflineModeConnectionDialogOnClosed;
            if (buttonType != WindowButtonType.Negative)
            {
                return;
            }
            _spinnerController.Show(WaitingType.Connecting, (int)SpinnerLifeTimeAmount.Server, SpinnerPriority.None);
            _processActionService.StartSession();
        }

        /// <summary>
        /// Guest-only handler subscribed to both success and already-logged-in. It removes both
        /// subscriptions and marks that the next main menu must re-login with Facebook.
        /// </summary>
        private void OnFacebookLoginSucceeded()
        {
            _facebookService.FacebookLoginSucceeded -= OnFacebookLoginSucceeded;
            _facebookService.FacebookAlreadyLogin -= OnFacebookLoginSucceeded;
            _reloginWithFacebook = true;
        }

        /// <summary>
        /// Starts a server session with the connecting spinner when the options screen asks for a
        /// connection.
        /// </summary>
        private void OptionsControllerOnConnectionRequired()
        {
            _spinnerController.Show(WaitingType.Connecting, (int)SpinnerLifeTimeAmount.Server, SpinnerPriority.None);
            _processActionService.StartSession();
        }

        private void OptionsControllerOnNicknameClicked()
        {
            ShowNicknameChangeInputWindow();
        }

        /// <summary>
        /// Forwards the change; success arrives as ActionSucceeded with CHANGE_PASSWORD_ACTION.
        /// </summary>
        private void OptionsControllerOnPasswordChanged(string oldPassword, string newPassword)
        {
            _processActionService.ChangePasswordAction(oldPassword, newPassword);
        }

        /// <summary>
        /// Drops both the live session and the saved credentials.
        /// </summary>
        private void ProcessActionServiceOnRequiredGameStateProblem()
        {
            _account.ClearSession();
            ResetSessionInfo();
        }

        /// <summary>
        /// Clears the registration guard so that a new Facebook register can start after
        /// reconnecting.
        /// </summary>
        private void ProcessActionServiceOnSessionInterrupted()
        {
            _account.RegistrationStarted = false;
            _facebookService.ResetSubscriptions();
        }

        /// <summary>
        /// Only debug builds show this, as a critical top notification; other builds ignore it.
        /// </summary>
        private void ProcessActionServiceOnUDTDllNotFound()
        {
            if (DeviceInfo.IsDebugBuild)
            {
                _topNotificationService.ShowNotification(
                    "Error: UDT dll not found!",
                    TopNotificationSource.None,
                    null, true, true, true, true, "",
                    NotificationLevel.Critical);
            }
        }

        /// <summary>
        /// Failures of nickname updates are routed first, whatever the error. Other errors show a
        /// window only for register actions, except EMAIL_CHANGE_PENDING, which applies to any
        /// action type.
        /// </summary>
        private void ProcessEventServiceOnActionFailed(ActionError actionError, pMessage.Type type)
        {
            if (type == pMessage.Type.UPDATE_USER_ACCOUNT_ACTION)
            {
                _spinnerController.Close(SpinnerPriority.None);
                ProcessUpdateUserAccountFailed(actionError);
                return;
            }
            
            switch (actionError)
            {
                // An expired session is closed without showing any window here.
                case ActionError.INVALID_OR_EXPIRED_SESSION:
                    _processActionService.CloseSession();
                    break;
                case ActionError.EMAIL_NOT_CONFIRMED:
                    // Each REGISTER_ACTION case closes the high spinner, shows a message and
                    // retries login when that message closes. For other action types these errors
                    // are ignored.
                    if (type == pMessage.Type.REGISTER_ACTION)
                    {
                        _spinnerController.Close(SpinnerPriority.High);
                        _windowsService.MessageWindowController.ShowEmailNotConfirmedErrorMessage();
                        _windowsService.MessageWindowController.Closed += ErrorMessageWindowOnClosed;
                    }
                    break;
                case ActionError.UNKNOWN_USER:
                case ActionError.NO_ACTIVE_EMAIL_CHANGE:
                    if (type == pMessage.Type.REGISTER_ACTION)
                    {
                        _spinnerController.Close(SpinnerPriority.High);
                        _windowsService.MessageWindowController.ShowInvalidRequestErrorMessage();
                        _windowsService.MessageWindowController.Closed += ErrorMessageWindowOnClosed;
                    }
                    break;
                case ActionError.EMAIL_CHANGE_PENDING:
                    _spinnerController.Close(SpinnerPriority.None);
                    // Reinitializes the multi-field input model, then reopens the password input
                    // once the invalid-password message closes.
                    _optionsController.InitializeMultipleInputWindowViewModel();
                    _windowsService.MessageWindowController.Closed += ChangeUserAuthPasswordErrorWindowOnClosed;
                    _windowsService.MessageWindowController.ShowInvalidPasswordErrorMessage();
                    break;
                case ActionError.INTERNAL_ERROR:
                    if (type == pMessage.Type.REGISTER_ACTION)
                    {
                        _spinnerController.Close(SpinnerPriority.High);
                        _windowsService.MessageWindowController.ShowInternalServerErrorMessage();
                        _windowsService.MessageWindowController.Closed += ErrorMessageWindowOnClosed;
                    }
                    break;
            }
        }

        private void ProcessEventServiceOnActionSucceeded(pMessage.Type actionType)
        {
            // Only password-change and register successes are handled; other action types pass
            // through.
            switch (actionType)
            {
                case pMessage.Type.CHANGE_PASSWORD_ACTION:
                    _optionsController.ResetMultipleInputWindowViewModel();
                    _spinnerController.Close(SpinnerPriority.None);
                    _windowsService.MessageWindowController.ShowSuccessfulChangePasswordMessage();
                    // Options are refreshed after the user closes the success message.
                    _windowsService.MessageWindowController.Closed += ShowSuccessfulChangePasswordMessageOnClosed;
                    break;
                case pMessage.Type.REGISTER_ACTION:
                    _spinnerController.Close(SpinnerPriority.None);
                    // The user must confirm the email first, and closing this message restarts
                    // login.
                    _windowsService.MessageWindowController.ShowCheckEmailMessage();
                    _windowsService.MessageWindowController.Closed += CheckEmailMessageOnClosed;
                    break;
            }
        }

        private void ProcessEventServiceOnBonusGrantedEvent(pBonusGrantedEvent bonusGrantedEvent)
        {
            // No bonus popups are shown after a crash in the previous run.
            if (_crashWatcherService.CrashedLastTime)
            {
                return;
            }
            switch (bonusGrantedEvent.type)
            {
                case pBonusType.BT_REGULAR:
                    // The amount is formatted into each localized message, and bonus types not
                    // listed here show nothing.
                    _topNotificationService.ShowNotification(
                        string.Format(Messages.RegularBonusMessage, bonusGrantedEvent.amount),
                        TopNotificationSource.BonusReceive,
                        null, true, true, true, false, @"Shared/GiftBox",
                        NotificationLevel.Critical);
                    // The regular bonus also opens the daily bonus window, but only in the main
                    // menu and not in YouCraft builds.
                    if (_toolsService.ApplicationStateManager.IsCurrentApplicationStateEqualTo(ApplicationState.MainMenu)
                        && !Constants.IsYouCraftBuild)
                    {
                        _dailyBonusWindowController.Show(true);
                    }
                    break;
                case pBonusType.BT_FRIEND:
                    _topNotificationService.ShowNotification(
                        string.Format(Messages.FriendSuggestionBonusMessage, bonusGrantedEvent.amount),
                        TopNotificationSource.None,
                        null, true, true, true, false, "",
                        NotificationLevel.Critical);
                    break;
                case pBonusType.BT_NEW_FACEBOOK:
                    _topNotificationService.ShowNotification(
                        string.Format(Messages.FacebookRegistrationBonusMessage, bonusGrantedEvent.amount),
                        TopNotificationSource.None,
                        null, true, true, true, false, "",
                        NotificationLevel.Critical);
                    break;
                // These bonus types share one generic message with the amount.
                case pBonusType.BT_SMR:
                case pBonusType.BT_NEW_USER:
                case pBonusType.BT_REGULAR_GOLD:
                case pBonusType.BT_SMR_GOLD:
                    _topNotificationService.ShowNotification(
                        string.Format(Messages.UnknownBonusMessage, bonusGrantedEvent.amount),
                        TopNotificationSource.None,
                        null, true, true, true, false, "",
                        NotificationLevel.Critical);
                    break;
                case pBonusType.BT_CLIENT_UPDATE:
                    _topNotificationService.ShowNotification(
                        string.Format(Messages.ClientUpdateBonusMessage, bonusGrantedEvent.amount),
                        TopNotificationSource.None,
                        null, true, true, true, false, "",
                        NotificationLevel.Critical);
                    break;
            }
        }

        /// <summary>
        /// Every login failure clears the live session and the saved credentials before a dialog is
        /// chosen. The close handler is attached up front and removed again for the two errors that
        /// show no dialog.
        /// </summary>
        private void ProcessEventServiceOnLoginFailed(ActionError error)
        {
            _account.ClearSession();
            _spinnerController.Close(SpinnerPriority.High);
            ResetSessionInfo();
            _windowsService.DialogWindowController.Closed += DialogWindowControllerOnClosed;
            switch (error)
            {
                case ActionError.INVALID_CLIENT_VERSION:
                    _windowsService.DialogWindowController.ShowInvalidDeviceIdErrorDialog();
                    break;
                case ActionError.USER_ALREADY_LOGGED_IN:
                    _windowsService.DialogWindowController.ShowDoubleLoginErrorDialog();
                    // Double logins and unexpected errors are also sent as a problem report, for
                    // example "LoginFailed: USER_ALREADY_LOGGED_IN".
                    ProblemReportSender.SendReportAProblem(string.Format("LoginFailed: {0}", error));
                    break;
                case ActionError.USER_PERMANENTLY_BANNED:
                    _windowsService.DialogWindowController.ShowPermanentlyBannedUserErrorDialog();
                    break;
                // The server does not know this user, so a new guest is registered with an empty
                // name; its success leads to a login.
                case ActionError.UNKNOWN_USER:
                    _windowsService.DialogWindowController.Closed -= DialogWindowControllerOnClosed;
                    _processActionService.GuestRegisterAction(
                        _optionsService.Options.UniqueIdentifier,
                        string.Empty,
                        _optionsService.Options.CurrentLanguage);
                    break;
                case ActionError.EMAIL_NOT_CONFIRMED:
                    _windowsService.DialogWindowController.Closed -= DialogWindowControllerOnClosed;
                    break;
                default:
                    _windowsService.DialogWindowController.ShowInternalServerErrorDialog();
                    ProblemReportSender.SendReportAProblem(string.Format("LoginFailed: {0}", error));
                    break;
            }
        }

        /// <summary>
        /// Main continuation after a logout: it returns to the Account state, drops the guest's
        /// Facebook watch and the session, then picks the next login.
        /// </summary>
        private void ProcessEventServiceOnLogoutSucceeded()
        {
            _toolsService.ApplicationStateManager.SetState(ApplicationState.Account);
            _facebookService.FacebookLoginSucceeded -= OnFacebookLoginSucceeded;
            _facebookService.FacebookAlreadyLogin -= OnFacebookLoginSucceeded;
            _account.ClearSession();

            // A leftover Facebook session is closed unless a guest-to-Facebook switch is pending.
            // In that case Facebook registration starts at once, and the rest, including the reset
            // of _needLoginWithFacebook, is skipped.
            if (!_reloginWithFacebook && _facebookService.IsLoggedIn)
            {
                _facebookService.Logout();
            }
            else if (_reloginWithFacebook)
            {
                FacebookServiceOnFacebookLoginSucceeded();
                return;
            }

            switch (_optionsService.Options.LastSessionType)
            {
                case SessionType.Facebook:
                case SessionType.Email:
                    _isGuest = false;
                    // ProcessFBLogin sets this flag. Without it, both Facebook and Email sessions
                    // send an email register with the data kept on the account and in options.
                    if (_needLoginWithFacebook)
                    {
                        _facebookService.FacebookLoginSucceeded += FacebookServiceOnFacebookLoginSucceeded;
                        _facebookService.FacebookLoginFailed += FacebookServiceOnFacebookLoginFailed;
                        _facebookService.FacebookAlreadyLogin += FacebookServiceOnFacebookAlreadyLogin;
                        _facebookService.Login();
                    }
                    else
                    {
                        SendEmailRegisterAction();
                    }
                    break;
                case SessionType.None:
                case SessionType.Guest:
                    // Clearing the credentials first makes the guest path register a new guest
                    // instead of logging back into the old one.
                    ResetSessionInfo();
                    RegisterAndLoginAsGuest();
                    break;
            }
            _needLoginWithFacebook = false;
        }

        private void ProcessEventServiceOnNicknameCorrectedEvent(string oldValue, string newValue)
        {
            // Keeps both values until the dialog shows them.
            _correctedNicknameValues = new Couple<string, string>(oldValue, newValue);
            ShowNicknameCorrectedDialog();
        }

        /// <summary>
        /// Every register failure clears the guard and closes the high spinner. Nickname errors
        /// lead back to the nickname input, email-related ones retry login after the message, and
        /// the rest use the shared error dialog.
        /// </summary>
        private void ProcessEventServiceOnRegisterFailed(ActionError actionError)
        {
            _account.RegistrationStarted = false;
            _spinnerController.Close(SpinnerPriority.High);
            switch (actionError)
            {
                case ActionError.INVALID_USERNAME:
                    _windowsService.MessageWindowController.ShowInvalidNicknameErrorMessage();
                    _windowsService.MessageWindowController.Closed += ReturnToUsernameInputWindowAfterRegisterFailed;
                    break;
                case ActionError.INVALID_CLIENT_VERSION:
                    _windowsService.DialogWindowController.ShowInvalidDeviceIdErrorDialog();
                    _windowsService.DialogWindowController.Closed += DialogWindowControllerOnClosed;
                    break;
                case ActionError.BLOCKED_NICKNAME:
                    _windowsService.MessageWindowController.ShowBadWordErrorMessage();
                    _windowsService.MessageWindowController.Closed += ReturnToUsernameInputWindowAfterRegisterFailed;
                    break;
                case ActionError.USERNAME_ALREADY_EXISTS:
                    _windowsService.MessageWindowController.ShowNicknameAlreadyInUseErrorMessage();
                    _windowsService.MessageWindowController.Closed += ReturnToUsernameInputWindowAfterRegisterFailed;
                    break;
                case ActionError.EMAIL_CHANGE_PENDING:
                    // On this dialog, positive requests a password reset and negative retries
                    // login.
                    _windowsService.DialogWindowController.ShowWrongAuthPasswordDialog();
                    _windowsService.DialogWindowController.Closed += WrongAuthPasswordDialogOnClosed;
                    break;
                case ActionError.UNKNOWN_USER:
                    _windowsService.MessageWindowController.ShowBadCredentialsMessage();
                    _windowsService.MessageWindowController.Closed += ErrorMessageWindowOnClosed;
                    break;
                case ActionError.EMAIL_ADDRESS_ALREADY_TAKEN:
                    _windowsService.MessageWindowController.ShowEmailAlreadyRegisterMessage();
                    _windowsService.MessageWindowController.Closed += ErrorMessageWindowOnClosed;
                    break;
                default:
                    _windowsService.DialogWindowController.ShowInternalServerErrorDialog();
                    _windowsService.DialogWindowController.Closed += DialogWindowControllerOnClosed;
                    // Unexpected errors are also logged, for example "RegisterFailed [Uncaught
                    // error: X]".
                    SLogger.LogError(string.Format("RegisterFailed [Uncaught error: {0}]", actionError), true);
                    break;
            }
        }

        /// <summary>
        /// Saves the returned id and key, plus the Facebook id for Facebook credentials, so Login
        /// can send them; Login also saves the session type matching the credential type.
        /// </summary>
        private void ProcessEventServiceOnRegisterSucceeded(pLoginCredentials loginCredentials)
        {
            _account.RegistrationStarted = false;
            _optionsService.SetUserAuthId(loginCredentials.id);
            _optionsService.SetUserAuthKey(loginCredentials.auth_key);
            if (loginCredentials.type == pCredentialsType.FACEBOOK)
            {
                _optionsService.SetFacebookId(loginCredentials.fb_id);
            }
            Login(loginCredentials.type);
        }

        /// <summary>
        /// Every remote logout clears the live session. Only a login from another client also
        /// clears the saved credentials, so banned or removed users keep theirs. The shared close
        /// handler is attached after the dialog is shown.
        /// </summary>
        private void ProcessEventServiceOnRemoteLogout(pRemoteLogoutReason reason)
        {
            _account.ClearSession();
            _spinnerController.Close(SpinnerPriority.High);
            switch (reason)
            {
                case pRemoteLogoutReason.LOGIN_FROM_ANOTHER_CLIENT:
                    ResetSessionInfo();
                    _windowsService.DialogWindowController.ShowDoubleLoginErrorDialog();
                    break;
                case pRemoteLogoutReason.USER_BANNED:
                    _windowsService.DialogWindowController.ShowDeviceBannedErrorDialog();
                    break;
                case pRemoteLogoutReason.USER_REMOVED:
                    _windowsService.DialogWindowController.ShowUserRemovedErrorDialog();
                    break;
                default:
                    _windowsService.DialogWindowController.ShowInternalServerErrorDialog();
                    SLogger.LogError(SLogger.LogComponents.Network, string.Format("RemoteLogout [Uncaught error: {0}]", reason), true);
                    break;
            }
            _windowsService.DialogWindowController.Closed += DialogWindowControllerOnClosed;
        }

        /// <summary>
        /// Falls back to a full login from the Account state and restores the system sleep timeout.
        /// </summary>
        private void ProcessEventServiceOnRestoreSessionFailed(ActionError actionError)
        {
            _account.ClearSession();
            _toolsService.ApplicationStateManager.SetState(ApplicationState.Account);
            Login();
            Screen.sleepTimeout = SleepTimeout.SystemSetting;
        }

        /// <summary>
        /// Runs after protocol setup: it hides open windows, applies the settings and clears the
        /// Facebook subscriptions and re-login flag. An account still logged in resumes its
        /// session; otherwise the full login starts.
        /// </summary>
        private void ProcessEventServiceOnSetupProtocolSucceeded(pProtocolSettings protocolSettings)
        {
            _windowsService.HideOpenedWindows();
            SLogger.Log(SLogger.LogComponents.Network, () => "AccountController - ProcessEventServiceOnSetupProtocolSucceeded");
            _toolsService.InitializeProtocolSettings(protocolSettings, true);
            _facebookService.ResetSubscriptions();
            _reloginWithFacebook = false;
            if (_account.IsLoggedIn)
            {
                RestoreSession();
            }
            else
            {
                Login();
            }
        }

        /// <summary>
        /// Handles only the daily bonus shop requested at login, and its data is always stored.
        /// </summary>
        private void ProcessEventServiceOnShopDataEvent(pShopDataEvent shopDataEvent)
        {
            if (shopDataEvent.shop_id != _toolsService.SetupProtocolSettings.DailyBonusShopId)
            {
                return;
            }
            _dailyBonusWindowController.SetShopData(shopDataEvent.shop);
            // The window opens only outside the Windows editor and YouCraft builds, off the map,
            // when the main menu is not skipped and the shop has at least one entry.
            if (DeviceInfo.IsWindowsEditor || Enums.Constants.IsYouCraftBuild)
            {
                return;
            }
            if (_toolsService.ApplicationStateManager.IsOnMap() || _configurationService.SkipMainMenu)
            {
                return;
            }
            if (shopDataEvent.shop.Count > 0)
            {
                _dailyBonusWindowController.Show(false);
            }
        }

        private void ProcessEventServiceOnUserAccountUpdated(pUserAccount userAccountInfo)
        {
            // Compared before UpdateAccount because that call overwrites the account's bonus
            // values; the daily bonus window is updated only when progress or time left changed.
            bool bonusProgressChanged = _account.RegularBonusProgress != userAccountInfo.regular_bonus_progress || _account.BonusTimeLeft != userAccountInfo.regular_bonus_time_left;
            UpdateAccount(userAccountInfo);
            UpdateBonusNotifications();
            if (bonusProgressChanged)
            {
                _dailyBonusWindowController.Update();
            }
        }

        /// <summary>
        /// Close handler for register nickname errors and the fallback of the nickname check on
        /// that path. It removes itself and reopens the nickname input, whose result goes back to
        /// registration.
        /// </summary>
        private void ReturnToUsernameInputWindowAfterRegisterFailed()
        {
            _windowsService.MessageWindowController.Closed -= ReturnToUsernameInputWindowAfterRegisterFailed;
            _windowsService.InputWindowController.Closed += NicknameInputAfterRegisterFailedOnClosed;
            _windowsService.InputWindowController.ShowNicknameInput(_optionsService.Options.Nickname, _toolsService.SetupProtocolSettings.MaxNicknameLength, null, true);
        }

        /// <summary>
        /// Used both from options and as the close handler after nickname errors. Removing itself
        /// first makes each message trigger it once, and the removal does nothing when it is called
        /// from options.
        /// </summary>
        private void ShowNicknameChangeInputWindow()
        {
            _windowsService.MessageWindowController.Closed -= ShowNicknameChangeInputWindow;
            _windowsService.InputWindowController.Closed += NicknameChangeInputWindowOnClosed;
            _windowsService.InputWindowController.ShowNicknameInput(_optionsService.Options.Nickname, _toolsService.SetupProtocolSettings.MaxNicknameLength, null, true);
        }

        private void ShowSuccessfulChangePasswordMessageOnClosed()
        {
            _windowsService.MessageWindowController.Closed -= ShowSuccessfulChangePasswordMessageOnClosed;
            _optionsController.Refresh();
        }

        /// <summary>
        /// Negative retries login and Neutral does nothing.
        /// </summary>
        private void WrongAuthPasswordDialogOnClosed(WindowButtonType windowButtonType)
        {
            _windowsService.DialogWindowController.Closed -= WrongAuthPasswordDialogOnClosed;
            switch (windowButtonType)
            {
                case WindowButtonType.Positive:
                    _processActionService.ResetPasswordAction(_optionsService.Options.UserAuthEmail);
                    _spinnerController.Show(
                        WaitingType.None,
                        (int)SpinnerLifeTimeAmount.Server,
                        SpinnerPriority.None);
                    break;
                case WindowButtonType.Negative:
                    Login();
                    break;
            }
        }
        #endregion

        #region Private Members Functions

        /// <summary>
        /// Checks a nickname locally before any request, in this order: illegal symbol, empty after
        /// trimming, length, bad words. It shows the first problem found and hooks the given
        /// fallback to that message's close.
        /// </summary>
        private bool CheckIfNicknamePlausible(string name, Action fallbackActionIfCheckFailed)
        {
            int index;
            // ValidateUserName gives the index of an offending character, or -1; the character at
            // that index is shown in the message.
            if ((index = name.ValidateUserName()) != -1)
            {
                _windowsService.MessageWindowController.ShowIllegalSymbolErrorMessage(name[index]);
                _windowsService.MessageWindowController.Closed += fallbackActionIfCheckFailed;
                return false;
            }
            // The trimmed copy is used only for the checks below, and the caller keeps its own
            // string. With a minimum length of 3, " ab " trims to "ab" (2 characters) and fails
            // the length check.
            if (string.IsNullOrEmpty(name = name.Trim()))
            {
                _windowsService.MessageWindowController.ShowEmptyNameErrorMessage();
                _windowsService.MessageWindowController.Closed += fallbackActionIfCheckFailed;
                return false;
            }
            if (name.Length < _toolsService.SetupProtocolSettings.MinNicknameLength 
                || name.Length > _toolsService.SetupProtocolSettings.MaxNicknameLength)
            {
                _windowsService.MessageWindowController.ShowInvalidUsernameLengthErrorMessage();
                _windowsService.MessageWindowController.Closed += fallbackActionIfCheckFailed;
                return false;
            }
            // Checks the trimmed name with the Crosstales bad word filter using the bad-word mask.
            if (BWFManager.Contains(name, ManagerMask.BadWord))
            {
                _windowsService.MessageWindowController.ShowBadWordErrorMessage();
                _windowsService.MessageWindowController.Closed += fallbackActionIfCheckFailed;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Saves the session type matching the credentials and sends login with the saved id, key
        /// and device identifier. The Facebook id is sent only for Facebook credentials and is null
        /// otherwise.
        /// </summary>
        private void Login(pCredentialsType type)
        {
            _optionsService.SetLastSessionType(type.ToSessionType());
                
            _processActionService.LoginAction(type, _optionsService.Options.UserAuthId, _optionsService.Options.UserAuthKey, _optionsService.Options.UniqueIdentifier, 
                type == pCredentialsType.FACEBOOK ? _optionsService.Options.FacebookId : null);
        }

        /// <summary>
        /// Does nothing when no one has subscribed.
        /// </summary>
        private void OnQuitGame()
        {
            if (QuitGame != null)
            {
                QuitGame();
            }
        }

        /// <summary>
        /// Shared by login and restore. Store data and deferred purchases come first, then the
        /// account and options update with the new session secret, the push token, and the client
        /// language sent to the server.
        /// </summary>
        private void ProcessLogin(pUserAccount userAccountInfo, long sessionSecret)
        {
            _storeService.GetGlobalShopData();
            _storeService.InitiateProcessDeferredInAppPurchases();
            UpdateAccount(userAccountInfo, sessionSecret);
            _firebaseNotificationService.SendFcmToken();
            _processActionService.UpdateUserAccountAction(language: _optionsService.Options.CurrentLanguage);
        }

        /// <summary>
        /// Nickname errors show a message and reopen the nickname input when it closes. Skin
        /// purchase errors are only logged, and other errors show an internal error message.
        /// </summary>
        private void ProcessUpdateUserAccountFailed(ActionError actionError)
        {
            switch (actionError)
            {
                case ActionError.INVALID_USERNAME:
                    _windowsService.MessageWindowController.Closed += ShowNicknameChangeInputWindow;
                    _windowsService.MessageWindowController.ShowInvalidNicknameErrorMessage();
                    break;
                case ActionError.BLOCKED_NICKNAME:
                    _windowsService.MessageWindowController.Closed += ShowNicknameChangeInputWindow;
                    _windowsService.MessageWindowController.ShowBadWordErrorMessage();
                    break;
                case ActionError.USERNAME_ALREADY_EXISTS:
                    _windowsService.MessageWindowController.Closed += ShowNicknameChangeInputWindow;
                    _windowsService.MessageWindowController.ShowNicknameAlreadyInUseErrorMessage();
                    break;
                case ActionError.ITEM_ALREADY_OWNED:
                case ActionError.NOT_ENOUGH_CURRENCY:
                    SLogger.LogError(SLogger.LogComponents.Store, string.Format("ChangeSkinFailed [actionError: {0}]", actionError), false);
                    break;
                default:
                    _windowsService.MessageWindowController.ShowInternalServerErrorMessage();
                    SLogger.LogError(SLogger.LogComponents.Actions, string.Format("OnUpdateUserAccountFailed [Uncaught error: {0}]", actionError), false);
                    break;
            }
        }

        /// <summary>
        /// Registers a guest with an empty name when no guest credentials are saved; success saves
        /// them and then logs in. Otherwise it logs in with the saved guest credentials.
        /// </summary>
        private void RegisterAndLoginAsGuest()
        {
            if (IsGuestRegisterDataEmpty)
            {
                _processActionService.GuestRegisterAction(
                    _optionsService.Options.UniqueIdentifier,
                    string.Empty,
                    _optionsService.Options.CurrentLanguage);
                    
            }
            else
            {
                Login(pCredentialsType.GUEST);
            }
        }

        /// <summary>
        /// Registers with the chosen name after a failed register, showing the connecting spinner
        /// meanwhile.
        /// </summary>
        private void RegisterGuest(string name)
        {
            _spinnerController.Show(WaitingType.Connecting, (int)SpinnerLifeTimeAmount.Server, SpinnerPriority.None);
            _processActionService.GuestRegisterAction(_optionsService.Options.UniqueIdentifier, name, _optionsService.Options.CurrentLanguage);
        }

        /// <summary>
        /// Clears the saved credentials and session type, which makes IsGuestRegisterDataEmpty true
        /// and sends the next Login down the guest path.
        /// </summary>
        private void ResetSessionInfo()
        {
            _optionsService.SetUserAuthId(-1);
            _optionsService.SetUserAuthKey(string.Empty);
            _optionsService.SetFacebookId(string.Empty);
            _optionsService.SetLastSessionType(SessionType.None);
        }

        /// <summary>
        /// Resumes the session with the player id and session secret the account received at its
        /// last login.
        /// </summary>
        private void RestoreSession()
        {
            _spinnerController.Show(WaitingType.None, (int)SpinnerLifeTimeAmount.Server, SpinnerPriority.None);
            _processActionService.RestoreSessionAction(_account.PlayerId, _account.SessionSecret);
        }

        /// <summary>
        /// Uses the pending values and then clears them; the dialog's close handler decides whether
        /// to open options.
        /// </summary>
        private void ShowNicknameCorrectedDialog()
        {
            _windowsService.DialogWindowController.Closed += NicknameCorrectedDialogWindowControllerOnClosed;
            _windowsService.DialogWindowController.ShowNicknameCorrectedDialog(_correctedNicknameValues.First, _correctedNicknameValues.Second);
            _correctedNicknameValues = null;
        }

        /// <summary>
        /// Returns before cancelling when notifications are off or less than ten seconds remain, so
        /// an older notification can stay scheduled. For example, 3,600,000 ms left becomes a
        /// TimeSpan of one hour.
        /// </summary>
        private void UpdateBonusNotifications()
        {
            SLogger.Log(SLogger.LogComponents.Options, () => "Update Bonus Notifications!!!");
            if (!_optionsService.Options.IsNotificationEnabled || _account.BonusTimeLeft < MinBonusNotificationIntervalInMilliseconds)
            {
                return;
            }
            LocalNotification.CancelNotification(BonusNotificationDefaultId);

            // Sending goes through the launcher's PerformAction, and the lambda reads
            // BonusTimeLeft when it runs, not at this point.
            _delayedStartLauncher.PerformAction(() =>
            {
                SLogger.Log(SLogger.LogComponents.Options, () => "Setting RegularBonus notification with id: " + BonusNotificationDefaultId + " in " + _account.BonusTimeLeft + " milliseconds");
                TimeSpan span = new TimeSpan(0, 0, 0, 0, (int) _account.BonusTimeLeft);
                LocalNotification.SendNotification(BonusNotificationDefaultId, span, "PlanetCraft", Messages.RegularBonusNotification);
            }, 1, true, false);
        }

        private void UpdateComeBackNotifications()
        {
            SLogger.Log(SLogger.LogComponents.Options, () => "Update ComeBack Notifications!!!");
            // Cancels first, so turning notifications off also removes any scheduled one.
            LocalNotification.CancelNotification(ComeBackNotificationDefaultId);
            if (!_optionsService.Options.IsNotificationEnabled)
            {
                return;
            }
            // Targets 11:00 local time seven days from now. Called on the 3rd at 15:00, the target
            // is the 10th at 11:00, a delay of 6 days 20 hours.
            var targetDate = DateTime.Now.AddDays(7.0);

            var delay = new DateTime(targetDate.Year, targetDate.Month, targetDate.Day, 11, 0, 0) - DateTime.Now;
            // The delay is computed here and captured by the lambda, so it is used unchanged even
            // if the lambda runs later.
            _delayedStartLauncher.PerformAction(() =>
            {
                SLogger.Log(SLogger.LogComponents.Options, () => "Setting ComeBack notification with id: " + ComeBackNotificationDefaultId + " in " + delay.TotalMilliseconds + " milliseconds");
                LocalNotification.SendNotification(ComeBackNotificationDefaultId, delay, "PlanetCraft", Messages.ComeBackNotificationMessage);
            }, 1, true, false);
        }
        #endregion
    }
}
