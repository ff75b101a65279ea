/*
 * Starts the client and drives its startup path: download configuration, settle consent, create
 * the application manager, then verify the license or show server selection. The constructor hooks
 * app events (pause, focus, quit, shake, log messages) and starts the configuration download.
 * ConfigurationServiceOnConfigurationObtained either asks for consent or continues at once. Either
 * way ResumeLoadingAfterConfigurationObtained runs, creates the manager once, and leads to
 * TryCheckVerification. The license result marshals to the main thread and starts the session or
 * sends the user to the store and quits. The manager field must be set before a positive result
 * arrives.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Crosstales.BWF.Manager;
using I2.Loc;
using Planet.Controller;
using Planet.Controller.Game;
using Planet.Controller.MainMenu.GDPRConsentWindow;
using Planet.Controller.Shared.Spinner;
using Planet.Enums;
using Planet.Enums.Thread;
using Planet.Enums.View;
using Planet.Model.Options;
using Planet.Scripts.Enums.View;
using Planet.Service.Configuration;
using Planet.Service.LicenseVerification;
using Planet.Service.ModalWindowsService;
using Planet.Service.Network;
using Planet.Service.Notification;
using Planet.Service.Options;
using Planet.Service.Tools;
using Planet.Tools;
using Planet.Tools.Extensions;
using Planet.View;
using Planet.View.SelectServer;
using UnityEngine;
using Zenjector;
using Zenjector.Interface;
using Zenject;

namespace Planet
{
    public class MainApplication
    {
        #region Constants

        /// <summary>
        /// Fallback used when the "PasswordHash" preference is missing; its hash is compared
        /// against the hash of the unique identifier.
        /// </summary>
        private const string VerificationDefaultNegativeValue = "5647";

        #endregion

        #region Fields

        private readonly IAccount _account;
        private readonly IBackgroundView _backgroundView;
        private readonly IConfigurationService _configurationService;

        /// <summary>
        /// Upper-cased region codes for which consent is asked in a dialog; for any other region
        /// consent is set to true without asking.
        /// </summary>
        private readonly HashSet<string> _euCountries = new HashSet<string>
        {
            "BE", // Belgium
            "BG", // Bulgaria
            "CZ", // Czech
            "DK", // Denmark
            "DE", // Germany
            "EE", // Estonia
            "IE", // Ireland
            "EL", // Greece
            "GR", // Greece (ISO 3166-1)
            "ES", // Spain
            "FR", // France
            "HR", // Croatia
            "IT", // Italy
            "CY", // Cyprus
            "LV", // Latvia
            "LT", // Lithuania
            "LU", // Luxembourg
            "HU", // Hungary
            "MT", // Malta
            "NL", // Netherlands
            "AT", // Austria
            "PL", // Poland
            "PT", // Portugal
            "RO", // Romania
            "SI", // Slovenia
            "SK", // Slovakia
            "FI", // Finland
            "SE", // Sweden
            "GB", // United Kingdom(ISO 3166-1)
            "UK", // United Kingdom(UK, CLDR)
            "IS", // Iceland
            "LI", // Lichtenstein
            "NO", // Norway
            "CH" // Switzerland
        };

        /// <summary>
        /// Stack trace fragments; an exception whose trace contains any of them is neither logged
        /// nor reported.
        /// </summary>
        private readonly string[] _exceptions =
        {
            "UpdateFingerTouchMap",
            "UIPanel.cs:",
            "AndroidJavaRunnableProxy",
            "UIWidget.GetSides",
            "InvokeJavaProxyMethod",
            "UIPanel.UpdateWidgets",
            "UnityEngine.Transform.get_localPosition",
            "UIRect+AnchorPoint.GetSides",
            "UnityEngine.Vector4.op_Multiply",
            "UnityEngine.Object.CompareBaseObjects",
            "UISprite.get_border",
            "UIDrawCall.UpdateMaterials"
        };

        private readonly IGenericFactory<IApplicationManager> _applicationManagerFactory;
        private readonly ILicenseVerification _licenseVerification;
        private readonly IOptionsService _optionsService;
        private readonly IProcessActionService _processActionService;
        private readonly LazyInject<SelectServerView> _selectServerView;
        private readonly ISpinnerController _spinnerController;
        private readonly IThreadController _threadController;
        private readonly IToolsService _toolsService;
        private readonly IWindowsService _windowsService;

        /// <summary>
        /// Created once by ResumeLoadingAfterConfigurationObtained and reused by later calls; null
        /// until then, which is why pause handling uses a null check.
        /// </summary>
        private IApplicationManager _applicationManager;

        private IGDPRConsentWindowController _gdprConsentWindowController;
        private bool                        _isFocused;
        /// <summary>
        /// Sleep timeout captured when focus is lost, restored when focus returns.
        /// </summary>
        private int                         _savedTimeout;

        #endregion

        #region Properties

        private IGDPRConsentWindowController GDPRConsentWindowController
        {
            get
            {
                // Resolved on first use, and the Closed handler is attached only then, so it is
                // attached once.
                if (_gdprConsentWindowController == null)
                {
                    _gdprConsentWindowController = Zenjector.Zenjector.Resolve<IGDPRConsentWindowController>();
                    _gdprConsentWindowController.Closed += GDPRConsentWindowControllerOnClosed;
                }

                return _gdprConsentWindowController;
            }
        }

        private SelectServerView SelectServerView
        {
            get
            {
                // Reading Value when HasValue is false creates the view. The handler is therefore
                // attached exactly on creation, and later reads skip this branch.
                if (!_selectServerView.HasValue)
                {
                    _selectServerView.Value.ServerSelectionCompleted += SelectServerViewOnServerSelectionCompleted;
                }

                return _selectServerView.Value;
            }
        }

        #endregion

        #region Constructors

        public MainApplication(IOptionsService optionsService,
                               ISpinnerController spinnerController,
                               IWindowsService windowsService,
                               IProcessActionService processActionService,
                               IThreadController threadController,
                               IBackgroundView backgroundView,
                               IUnityEventService eventService,
                               ILicenseVerification licenseVerification,
                               IConfigurationService configurationService,
                               IFirebaseNotificationService firebaseNotificationService,
                               LazyInject<SelectServerView> selectServerView,
                               IToolsService toolsService,
                               IAccount account,
                               IGenericFactory<IApplicationManager> applicationManagerFactory,
                               IShaker shaker)
        {
            _applicationManagerFactory = applicationManagerFactory;
            _account = account;
            _optionsService = optionsService;
            _windowsService = windowsService;
            _processActionService = processActionService;
            _threadController = threadController;
            _backgroundView = backgroundView;
            _licenseVerification = licenseVerification;
            _toolsService = toolsService;
            _spinnerController = spinnerController;
            _selectServerView = selectServerView;

            // Subscriptions are made before DownloadConfiguration so a ConfigurationObtained
            // raised during that call is not missed.
            shaker.LongShook += ShakerOnLongShook;

            Application.targetFrameRate = 60;

            backgroundView.Show(true);

            _processActionService.RequiredGameStateProblem += ProcessActionServiceOnRequiredGameStateProblem;
            _licenseVerification.Result += LicenseVerificationOnResult;

            eventService.ApplicationPause += EventServiceOnApplicationPause;
            eventService.ApplicationQuit += ApplicationEventsServiceOnApplicationQuit;

            _configurationService = configurationService;
            _configurationService.ConfigurationObtained += ConfigurationServiceOnConfigurationObtained;
            _configurationService.DownloadConfiguration(Constants.ConfigurationURL);
            AnalyticsWrapper.StartSession();

            firebaseNotificationService.Initialize();
            ApplyFacebookManifestChanges();

            eventService.ApplicationFocus += EventsServiceOnApplicationFocus;
            // Unity may raise this from any thread, so the handler defers its problem report to
            // the main thread.
            Application.logMessageReceivedThreaded += ExceptionHandler;

            ConfigureBWF();

            LocalNotification.ClearNotifications();
            InstantiateReporter();

            // The identifier file is read or written only on devices, not in the editor.
            if (!DeviceInfo.IsEditor)
            {
                SetUniqueIdentifier();
            }
        }

        #endregion

        #region Implementation

        #region IListener

        private void ApplicationEventsServiceOnApplicationQuit()
        {
            // When online the session is closed first. The thread controller is then torn down
            // through a queued Connection task rather than directly, so teardown goes through the
            // task queue.
            if (_processActionService.IsOnline)
            {
                _processActionService.CloseSession();
                _threadController.AddTask(
                    () =>
                    {
                        _threadController.Destroy();
                    },
                    Priority.Normal,
                    TaskType.Connection,
                    false);
            }
            else
            {
                _threadController.Destroy();
            }
        }

        private void ApplicationManagerOnQuitApplication()
        {
            QuitApplication();
        }

        private void ApplicationManagerOnSelectServer()
        {
            // Closes the current session before showing server selection. Completing selection
            // then runs verification again through SelectServerViewOnServerSelectionCompleted.
            _processActionService.CloseSession();
            SelectServerView.Show();
            // Calls again here are cheap, because InstantiateReporter returns when a "Reporter"
            // object already exists.
            InstantiateReporter();
        }

        private void ConfigurationServiceOnConfigurationObtained()
        {
            // int.MinValue marks that no mode was stored, so the first configured mode is used;
            // otherwise the stored mode is reused.
            if (_optionsService.Options.LastPlayedGameConfigurationMode == int.MinValue)
            {
                _configurationService.SetLastPlayedMode(_configurationService.Configuration.Modes[0]);
            }
            else
            {
                _configurationService.SetLastPlayedMode(_optionsService.Options.LastPlayedGameConfigurationMode);
            }

            _configurationService.UpdateModeImages();

            // The presence of the "GDPRConsent" preference means consent was settled before, so no
            // dialog is shown.
            if (PlayerPrefs.HasKey("GDPRConsent"))
            {
                ResumeLoadingAfterConfigurationObtained();
            }
            else
            {
                string region = PreciseLocale.GetRegion().ToUpper();

                if (_euCountries.Contains(region))
                {
                    // Loading continues from GDPRConsentWindowControllerOnClosed once the dialog
                    // closes.
                    ShowGDPRConsentWindow();
                }
                else
                {
                    _optionsService.SetGDPRConsent(true);
                    ResumeLoadingAfterConfigurationObtained();
                }
            }
        }

        private void EventServiceOnApplicationPause(bool isPaused)
        {
            _applicationManager?.PauseApplication(isPaused);
        }
        
        private void EventsServiceOnApplicationFocus(bool focusStatus)
        {
            // The editor is ignored, so losing focus there changes neither reconnect nor sleep
            // settings.
            if (DeviceInfo.IsEditor) return;

            SLogger.LogToReport(SLogger.LogComponents.GUI, "Application focus: " + focusStatus);
            
            _isFocused = focusStatus;
            // Automatic reconnect is allowed only while the app has focus.
            _processActionService.SetIsAutomaticReconnectAllowed(_isFocused);

            if (focusStatus == false)
            {
                _savedTimeout = Screen.sleepTimeout;
                // While unfocused the system sleep setting applies; the game's own timeout is put
                // back when focus returns.
                Screen.sleepTimeout = SleepTimeout.SystemSetting;
            }
            else
            {
                Screen.sleepTimeout = _savedTimeout;
            }
        }

        private void ExceptionHandler(string condition, string stacktrace, LogType type)
        {
            if (DeviceInfo.IsEditor)
            {
                return;
            }

            // Only exceptions are handled; other log types pass through untouched.
            if (type == LogType.Exception)
            {
                for (int i = 0; i < _exceptions.Length; i++)
                {
                    if (stacktrace.Contains(_exceptions[i]))
                    {
                        return;
                    }
                }

                // Namespaces are shortened before logging, so "Planet.Model.Inventory" becomes
                // "PM.Inventory".
                SLogger.LogError(string.Format("{0}: {1}\n{2}", type, condition,
                   stacktrace.Replace("Planet.Model", "PM")
                             .Replace("Planet.Service", "PS")
                             .Replace("Planet.Controller", "PC")
                             .Replace("Planet.View", "PV")), false);

                // Queued to the main thread because this callback may run on another thread.
                _threadController.AddTaskToMainThread(() => { ProblemReportSender.SendReportAProblem("Uncaught exception"); },
                   false,
                   TaskType.Default);
            }
        }

        private void GDPRConsentWindowControllerOnClosed(WindowButtonType windowButtonType)
        {
            // Only the positive button counts as consent; any other button stores false. Loading
            // resumes in both cases.
            _optionsService.SetGDPRConsent(windowButtonType == WindowButtonType.Positive);
            ResumeLoadingAfterConfigurationObtained();
        }

        private void LicenseVerificationOnResult(bool result)
        {
            // Verification may report from another thread, so the whole reaction runs on the main
            // thread.
            _threadController.AddTaskToMainThread(() =>
            {
                SLogger.Log(SLogger.LogComponents.Network, () => $"Application - LicenseVerificationResult; result: {result}", false);

                if (result)
                {
                    _toolsService.Initialize(GameMode.Multiplayer);
                    // Relies on _applicationManager having been created in
                    // ResumeLoadingAfterConfigurationObtained, which always runs before
                    // TryCheckVerification.
                    _applicationManager.StartSession();
                }
                else
                {
                    _spinnerController.Close(SpinnerPriority.None);
                    // The handler removes itself when the message closes, then opens the market
                    // page and quits.
                    _windowsService.MessageWindowController.Closed += ShowLicenseVerificationFailedOnClosed;
                    _windowsService.MessageWindowController.ShowLicenseVerificationFailed();
                }
            }, false, TaskType.Default);
        }

        private void ProcessActionServiceOnRequiredGameStateProblem()
        {
            ProblemReportSender.SendReportAProblem("RequiredGameStateProblem");

            // Going offline and closing the session follows the report, so the report is sent
            // before the session ends.
            _toolsService.ApplicationStateManager.SetState(ApplicationState.Offline);
            _processActionService.CloseSession();
        }

        private void SelectServerViewOnServerSelectionCompleted()
        {
            // A stale login is cleared so the session starts fresh on the chosen server.
            if (_account.IsLoggedIn)
            {
                _account.ClearSession();
            }

            TryCheckVerification();
        }

        private void ShakerOnLongShook()
        {
            ProblemReportSender.SendReportAProblem("OnDeviceShook");

            // Only debug builds confirm the report with a message and a vibration; other builds
            // send it silently.
            if (DeviceInfo.IsDebugBuild)
            {
                ((View.Shared.Windows.MessageWindow.IMessageWindowView) _windowsService.MessageWindowController.View).SetParameters("OnDeviceShook", "Problem report was sent", null);
                _windowsService.MessageWindowController.ShowView();
                Handheld.Vibrate();
            }
        }

        private void ShowLicenseVerificationFailedOnClosed()
        {
            _windowsService.MessageWindowController.Closed -= ShowLicenseVerificationFailedOnClosed;

            Application.OpenURL(Constants.MarketURL);
            QuitApplication();
        }

        #endregion

        private static void ApplyFacebookManifestChanges()
        {
        }

        private static void ConfigureBWF()
        {
            // Simple checking is switched on only when the locale prefix is one of the four listed
            // codes.
            BadWordManager.isSimpleCheck = new[]
            {
                "zh", // Chinese
                "ja", // Japanese
                "ko", // Korean
                "th" // Thai
            }.Any(code => code == Tools.Tools.LocalePrefix);
            BadWordManager.isReplaceLeetSpeak = true;
        }

        private static void InstantiateReporter()
        {
            // The reporter exists only in debug device builds.
            if (!DeviceInfo.IsDebugBuild || DeviceInfo.IsEditor) return;

            // Lookup by name stops duplicates, since each created instance is renamed "Reporter"
            // below.
            if (GameObject.Find("Reporter") != null) return;

            if (!PlayerPrefs.HasKey("Reporter_show"))
            {
                // Seeds the "Reporter_show" preference with 0 only if it has never been set.
                PlayerPrefs.SetInt("Reporter_show", 0);
            }

            GameObject reporter = (GameObject) UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Reporter"));
            reporter.name = "Reporter";
        }

        private void QuitApplication()
        {
            _processActionService.CloseSession();
            Application.Quit();
        }

        private void ResumeLoadingAfterConfigurationObtained()
        {
            if (_applicationManager == null)
            {
                // Created and subscribed only once, so repeated resumes do not attach handlers
                // twice.
                _applicationManager = _applicationManagerFactory.Create();
                _applicationManager.QuitGame += ApplicationManagerOnQuitApplication;
                _applicationManager.SelectServer += ApplicationManagerOnSelectServer;
            }

            // Debug builds pick a server first, and verification follows from
            // SelectServerViewOnServerSelectionCompleted.
            if (DeviceInfo.IsDebugBuild)
            {
                SelectServerView.Show();
            }
            else
            {
                TryCheckVerification();
            }

            if (Constants.IsSurvivalOnlyBuild || Constants.IsCreativeOnlyBuild)
            {
                _backgroundView.SetBackgroundColor(new Color(0.85f, 0.85f, 0.85f, 1f));
            }

            // The texture pack is forced only when the user has no stored choice.
            if (Constants.IsCreativeOnlyBuild && !PlayerPrefs.HasKey("TexturePack"))
            {
                _optionsService.SetTexturePack(TexturePack.Medieval);
            }
        }

        private void SetUniqueIdentifier()
        {
            try
            {
                string path = Tools.Tools.GetSharedDirectory();

                // Without a shared directory nothing is read or written, and the options keep
                // their current identifier.
                if (!string.IsNullOrEmpty(path))
                {
                    FileInfo file = new FileInfo(Path.Combine(path, "u.id"));

                    if (file.Directory == null)
                    {
                        SLogger.LogError(SLogger.LogComponents.Options, "file.Directory == null in: " + file.FullName, true);
                        return;
                    }

                    // An existing file wins: its text replaces the identifier in options, so the
                    // same ID is kept wherever that file is found.
                    if (file.Exists)
                    {
                        _optionsService.SetUniqueIdentifier(File.ReadAllText(file.FullName));
                        SLogger.Log(SLogger.LogComponents.Options,
                                    () =>
                                    $"Read UniqueIdentifier from file: {file.FullName}; ID:{_optionsService.Options.UniqueIdentifier}",
                                    false);
                        return;
                    }

                    if (!file.Directory.Exists)
                    {
                        file.Directory.Create();
                    }

                    // With no file yet, the current identifier is written, creating the directory
                    // first if needed.
                    File.WriteAllText(file.FullName, _optionsService.Options.UniqueIdentifier);
                    SLogger.Log(SLogger.LogComponents.Options,
                                () =>
                                $"Saved UniqueIdentifier to file: {file.FullName}; ID:{_optionsService.Options.UniqueIdentifier}",
                                false);
                }
            }
            catch (UnauthorizedAccessException exception)
            {
                // Access errors are logged with a different flag from other errors; both are
                // caught so startup continues.
                SLogger.LogException(SLogger.LogComponents.Options, exception, false);
            }
            catch (Exception ex)
            {
                SLogger.LogException(SLogger.LogComponents.Options, ex, true);
            }
        }

        private string Sha1Sum(string strToEncrypt)
        {
            UTF8Encoding encoding               = new UTF8Encoding();
            byte[]       bytes                  = encoding.GetBytes(strToEncrypt);
            SHA1CryptoServiceProvider sHA1CSP   = new SHA1CryptoServiceProvider();
            byte[]                    hashBytes = sHA1CSP.ComputeHash(bytes);
            // Each byte becomes two lowercase hex digits, so the 20-byte hash gives a 40-character
            // string.
            return hashBytes.Aggregate("", (current, t) => current + Convert.ToString(t, 16).PadLeft(2, '0')).PadLeft(32,
                '0');
        }

        private void ShowGDPRConsentWindow()
        {
            GDPRConsentWindowController.ShowConsentDialog("PlanetCraft");
        }

        private void TryCheckVerification()
        {
            // When "PasswordHash" is missing, the fallback's hash is compared instead. A stored
            // hash equal to the identifier's hash skips the license check and reports success at
            // once.
            if (PlayerPrefs.GetString("PasswordHash", Sha1Sum(VerificationDefaultNegativeValue)) !=
                Sha1Sum(_optionsService.Options.UniqueIdentifier))
            {
                VerifyLicense();
            }
            else
            {
                LicenseVerificationOnResult(true);
            }
        }

        private void VerifyLicense()
        {
            SLogger.Log(SLogger.LogComponents.Network, () => $"Application - VerifyLicense", false);

            // The spinner stays up until LicenseVerificationOnResult runs; it is closed there on
            // failure.
            _spinnerController.Show(WaitingType.None, 3, SpinnerPriority.None);
            _licenseVerification.Verify();
        }

        #endregion
    }
}
