/*
 * Loads the game configuration and keeps mode images up to date. DownloadConfiguration asks the
 * downloader for XML, and its callback either deserializes it or falls back to a cached file, then
 * a bundled asset, then coded defaults. It then saves, post-processes, sets build flags and raises
 * ConfigurationObtained. Configuration stays null until that callback has run, so members that
 * read it must wait for it. UpdateModeImages runs HEAD checks and image downloads, and
 * _downloadCount counts them so that ImagesUpdated fires once the count falls back to zero.
 * SetLastPlayedMode chooses the Server to connect to.
 */
#region Usings

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using JetBrains.Annotations;
using Planet.Enums;
using Planet.Enums.View.GameConfiguration;
using Planet.Model.View.GameConfiguration;
using Planet.Service.Options;
using Planet.Tools;
using Planet.Tools.Extensions;
using Planet.Tools.Wrappers;
using UnityEngine;
using UnityEngine.Networking;
using Zenjector.Interface;

#endregion

namespace Planet.Service.Configuration
{
    public class ConfigurationService : IConfigurationService
    {
        /// <summary>
        /// Points at DefaultGameConfiguration.xml under PersistentDataPath; it is written after a
        /// good download and read back when a later download cannot be used.
        /// </summary>
        private readonly IFileInfoWrapper _cachedConfigurationFIWrapper;
        private readonly IDownloader _downloader;
        private readonly IOptionsService _optionsService;
        private readonly IResourceLoader _resourceLoader;
        private readonly Planet.Controller.IThreadController _threadController;

        /// <summary>
        /// Assigned only when the downloaded configuration is processed, and null before that.
        /// </summary>
        private GameConfiguration _configuration;
        private string _configurationURL;
        /// <summary>
        /// Number of pending HEAD checks plus image downloads; every start adds one and each
        /// DownloaderOnImageDownloaded call takes one away.
        /// </summary>
        private int _downloadCount;

        public ConfigurationService(
            IDownloader downloader,
            IOptionsService optionsService,
            IResourceLoader resourceLoader,
            IFileInfoWrapper cachedConfigurationFIWrapper,
            Planet.Controller.IThreadController threadController)
        {
            _downloader = downloader;
            _threadController = threadController;
            _optionsService = optionsService;
            _resourceLoader = resourceLoader;
            _cachedConfigurationFIWrapper = cachedConfigurationFIWrapper;

            _downloader.ConfigurationDownloaded += DownloaderOnConfigurationDownloaded;
            _downloader.ImageDownloaded += DownloaderOnImageDownloaded;

            // The file name must be set before the Delete below and before any later Exists,
            // ReadAllText or WriteAllText on this wrapper.
            _cachedConfigurationFIWrapper.SetFileName(System.IO.Path.Combine(_optionsService.Options.PersistentDataPath,
                "DefaultGameConfiguration.xml"));

            // Removes cached configuration once after updating game 
            if (_optionsService.Options.GameUpdated)
            {
                try
                {
                    _cachedConfigurationFIWrapper.Delete();
                    SLogger.Log(SLogger.LogComponents.GameConfiguration,
                        () => "Delete cached XML configuration due to game update");
                }
                catch (Exception e)
                {
                    SLogger.LogException(SLogger.LogComponents.GameConfiguration, e);
                }
            }
        }

        public event Action ConfigurationObtained;
        public event Action ImagesUpdated;

        public GameConfiguration Configuration
        {
            get { return _configuration; }
        }

        public GameConfigurationMode LastPlayedMode { get; private set; }

        public string RawConfigurationText { get; private set; }
        public GameConfigurationServer Server { get; set; }

        public bool SkipMainMenu
        {
            // True only when the configuration asks to skip the menu, the first mode is neither
            // single-player nor OwnedRooms, and the numeric value of its server's UpdateUrgency is
            // below 2.
            get
            {
                var mode = Configuration.Modes[0];
                var isMultiplayerModeAvailable = mode.Type.IsSinglePlayer() == false &&
                                                 mode.Type != GlobalGameType.OwnedRooms;
                return Configuration.SkipMainMenu && isMultiplayerModeAvailable &&
                       (int)mode.Server.UpdateUrgency < 2;
            }
        }

        public GameConfigurationMode SurvivalSingleplayerMode
        {
            // Returns the first mode typed SingleplayerSurvival, or null when no mode has that
            // type.
            get
            {
                foreach (var mode in Configuration.Modes)
                {
                    if (mode.Type == GlobalGameType.SingleplayerSurvival)
                        return mode;
                }

                return null;
            }
        }

        public void DownloadConfiguration(string address)
        {
            // The address is kept for the "develop" check made after the download is processed.
            _configurationURL = address;
            SLogger.Log(SLogger.LogComponents.GameConfiguration, () => "Downloading configuration:\r\n" + address);
            _downloader.DownloadConfiguration(address);
        }

        [CanBeNull]
        public GameConfigurationMode GetModeById(int id)
        {
            // int.MinValue returns null without logging anything, while any other id with no match
            // logs an error and also returns null.
            if (id == int.MinValue) // becomes default game mode
                return null;

            // When ids repeat, an error is logged and the first matching mode in list order is
            // returned.
            var duplicates = Configuration.Modes.Where(m => m.Id == id).ToList();
            if (duplicates.Count > 1)
            {
                SLogger.LogError(SLogger.LogComponents.GameConfiguration,
                    $"Duplicate modes by id: {id}");
            }

            var returnValue = duplicates.FirstOrDefault();
            if (returnValue == null)
            {
                SLogger.LogError(SLogger.LogComponents.GameConfiguration,
                    $"There is no modes by id: {id}");
            }

            return returnValue;
        }

        [NotNull]
        public List<GameConfigurationMode> GetModesByServerId(int id)
        {
            // Returns an empty list rather than null when no mode uses that server.
            return Configuration.Modes.Where(m => m.ServerId == id).ToList();
        }

        public bool HasServer(int id)
        {
            return Configuration.Modes.Any(m => m.ServerId == id);
        }

        public void ResetSkipMainMenu()
        {
            Configuration.SkipMainMenu = false;
        }

        /// <summary>
        /// Picks the server for the given mode, stores it in Server and persists the mode id. A
        /// multiplayer mode uses its own server. A single-player mode keeps an already set Server,
        /// or else borrows one from a multiplayer mode. A server with Critical urgency is swapped
        /// for a usable one, and the hard-coded default is used when nothing was found.
        /// </summary>
        public void SetLastPlayedMode(GameConfigurationMode gameConfigurationMode)
        {
            GameConfigurationServer configurationServer;

            LastPlayedMode = gameConfigurationMode;

            if (LastPlayedMode.IsSingleplayer)
            {
                if (Server == null)
                {
                    SLogger.Log(SLogger.LogComponents.GameConfiguration, () => "LastPlayedMode is SP. Searching for suitable MP one.");
                    // The first choice is a mode of the same GlobalGameType the player last
                    // connected with, then any non-single-player mode.
                    var mode =
                        Configuration.Modes.FirstOrDefault(
                            m => m.Type == _optionsService.Options.ConnectionGlobalGameType);
                    if (mode == null)
                    {
                        SLogger.Log(SLogger.LogComponents.GameConfiguration,
                            () => "Didn't find with GlobalGameType as last connected. Looking for just MP one.");
                        mode = Configuration.Modes.FirstOrDefault(m => m.IsSingleplayer == false);
                        SLogger.Log(SLogger.LogComponents.GameConfiguration,
                            () => mode == null
                                ? "Don't have any MP modes. First server will be used."
                                : $"Found MP mode. {mode.CurrentCaptions.Top}-{mode.Server.FullAddress} will be used.");
                    }

                    // First() throws when Servers is empty, so this branch needs at least one
                    // server in the configuration. A found mode whose Server is null leaves
                    // configurationServer null, which leads to the default server below.
                    configurationServer = mode == null
                        ? Configuration.Servers.First()
                        : mode.Server;
                }
                else
                {
                    configurationServer = Server;
                }
            }
            else
            {
                configurationServer = LastPlayedMode.Server;
            }

            if (configurationServer != null && configurationServer.UpdateUrgency == ClientUpdateUrgency.Critical)
            {
                SLogger.Log(SLogger.LogComponents.GameConfiguration,
                    () => "Server has CriticalVersion > Constants.ClientVersion.\r\n" +
                          "Finding any server which will allow us to connect");

                // A replacement must accept this client build (CriticalVersion <=
                // ClientBuildNumber) and be referenced by at least one mode. If none qualifies,
                // the critical server is kept.
                var matchingGCServer = Configuration.Servers.FirstOrDefault(s =>
                    s.CriticalVersion <= Constants.ClientBuildNumber && Configuration.Modes.Any(m => m.ServerId == s.Id));
                if (matchingGCServer == null)
                {
                    SLogger.Log(SLogger.LogComponents.GameConfiguration,
                        () => "Don't have any servers with CriticalVersion <= Constants.ClientVersion.");
                }
                else
                {
                    configurationServer = matchingGCServer;
                    SLogger.Log(SLogger.LogComponents.GameConfiguration,
                        () => $"Found server. {configurationServer.FullAddress} will be used.");
                }
            }

            if (configurationServer == null)
            {
                SLogger.Log(SLogger.LogComponents.GameConfiguration,
                    () => "Haven't found any server in configuration - default will be used");
                // Built from Constants.DefaultServer, whose First is used as the address and whose
                // Second as the port.
                configurationServer = new GameConfigurationServer
                {
                    Address = Constants.DefaultServer.First,
                    Port = Constants.DefaultServer.Second
                };
            }

            Server = configurationServer;
            // Only the mode id is persisted; the chosen server is kept in memory through Server.
            _optionsService.SetLastPlayedGameConfigurationMode(LastPlayedMode.Id);

            // Runs after LastPlayedMode is set, because it reads that mode's
            // ThirdPersonCameraDistance.
            SetCameraMode();
        }

        public void SetLastPlayedMode(int id)
        {
            // An unknown id falls back to the first mode and logs an error, so this overload
            // always passes a mode to SetLastPlayedMode(GameConfigurationMode) when Modes is not
            // empty.
            var mode = Configuration.Modes.FirstOrDefault(m => m.Id == id);
            if (mode == null)
            {
                mode = Configuration.Modes[0];
                SLogger.LogError(SLogger.LogComponents.GameConfiguration,
                    $"Can't find mode with id: {id} in configuration. This shouldn't happen.\r\n" +
                    $"Taking first mode {mode}");
            }

            SetLastPlayedMode(mode);
        }

        public void UpdateModeImages()
        {
            // Images are not checked for a configuration marked CodedDefaults.
            if (_configuration.GameConfigurationOrigin == GameConfigurationOrigin.CodedDefaults)
                return;
            foreach (var mode in _configuration.Modes)
            {
                try
                {
                    // Only absolute http or https URLs are checked; any other mode is skipped and
                    // does not touch _downloadCount.
                    if (!Uri.TryCreate(mode.Image.URL, UriKind.Absolute, out var uri) ||
                        !(uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
                    {
                        SLogger.Log(SLogger.LogComponents.GameConfiguration,
                            () =>
                                $"Provided mode {mode.Type} has incorrect image URI: {mode.Image.URL}");
                        continue;
                    }

                    // Saved files are named Id + URLImageName, so stripping the id gives back the
                    // URL name: with Id 7 and file "7icon.png", "icon.png" must equal
                    // URLImageName. A missing file or a changed name downloads the image at once
                    // without a date check.
                    if (mode.Image.File == null || mode.Image.File.Name.Replace(mode.Id.ToString(), string.Empty) != mode.Image.URLImageName)
                    {
                        SLogger.Log(SLogger.LogComponents.GameConfiguration,
                            () =>
                                $"Skipping checking date for {mode.Type} and downloading image");
                        DownloadImage(mode);
                        continue;
                    }

                    SLogger.Log(SLogger.LogComponents.GameConfiguration,
                        () =>
                            $"Begin get response for {mode.Type} by URI: {uri}");
                    var webRequest = WebRequest.Create(uri);
                    // A HEAD request fetches only headers, so the Last-Modified date can be
                    // compared with the local file without transferring the image.
                    webRequest.Method = "HEAD";
                    // The request is passed as async state so the callback can end it. The
                    // callback is posted back to the main thread, and the pending check counts
                    // as a download until it finishes.
                    _downloadCount++;
                    webRequest.BeginGetResponse(a => _threadController.AddTaskToMainThread(() => UpdateModeImageWebRequestFinished(a, mode), false, Planet.Enums.Thread.TaskType.Critical), webRequest);
                }
                catch (WebException e)
                {
                    // Synchronous WebExceptions from creating or starting the request end up here.
                    // A protocol error also adds the HTTP status code and description, and a
                    // problem report is sent for each such failure.
                    var errorMessage = new StringBuilder("Caught an exception while updating ConfigurationMode image: ");
                    errorMessage.AppendLine(mode.Image.URL);
                    if (e.Status == WebExceptionStatus.ProtocolError)
                    {
                        errorMessage.Append("Status Code: ");
                        errorMessage.AppendLine(((HttpWebResponse)e.Response).StatusCode.ToString());
                        errorMessage.Append("Status Description: ");
                        errorMessage.AppendLine(((HttpWebResponse)e.Response).StatusDescription);
                    }

                    errorMessage.Append(e);
                    SLogger.LogError(SLogger.LogComponents.GameConfiguration, errorMessage.ToString());

                    ProblemReportSender.SendReportAProblem(
                        "Caught an exception while updating ConfigurationMode images");
                }
            }
        }

        private void DownloaderOnConfigurationDownloaded(string rawConfigurationText)
        {
            // Unsubscribing means only the first downloaded configuration is handled by this
            // instance.
            _downloader.ConfigurationDownloaded -= DownloaderOnConfigurationDownloaded;
            RawConfigurationText = rawConfigurationText;
            ProcessDownloadedConfiguration();
        }

        /// <summary>
        /// Called by the downloader when an image arrives, and called directly with a null request
        /// when a HEAD check ends, so each call balances one increment of _downloadCount.
        /// </summary>
        private void DownloaderOnImageDownloaded(UnityWebRequest www, object meta)
        {
            _downloadCount--;
            if (www != null)
            {
                var mode = meta as GameConfigurationMode;
                // An empty error string means success; otherwise the error is logged, with the URL
                // and mode added when meta is a mode.
                if (string.IsNullOrEmpty(www.error))
                {
                    var texture = DownloadHandlerTexture.GetContent(www);
                    if (mode != null)
                    {
                        if (texture == null)
                        {
                            SLogger.LogError(SLogger.LogComponents.GameConfiguration,
                                $"Texture2D is null for {mode.Type}");
                        }
                        else
                        {
                            mode.Image.Texture = texture;
                            try
                            {
                                // Any old file is removed before the new name is built, because
                                // the name changes whenever URLImageName changes.
                                mode.Image.File?.Delete();
                                mode.Image.File =
                                    new FileInfo(System.IO.Path.Combine(Configuration.ImagesDirectory.FullName,
                                        $"{mode.Id}{mode.Image.URLImageName}"));
                                File.WriteAllBytes(mode.Image.File.FullName, texture.EncodeToPNG());
                                // Setting the file's write time to the server's Last-Modified
                                // makes the next HEAD comparison come out equal, so an unchanged
                                // image is not downloaded again.
                                if (www.GetResponseHeaders().TryGetValue("LAST-MODIFIED", out var lastModifiedDate))
                                {
                                    Planet.Tools.Tools.SetLastWriteTimeUtc(mode.Image.File.FullName,
                                        DateTime.Parse(lastModifiedDate));
                                }
                                else
                                {
                                    SLogger.LogError(SLogger.LogComponents.GameConfiguration,
                                        "www.responseHeaders didn't contain LAST - MODIFIED");
                                }

                                SLogger.Log(SLogger.LogComponents.GameConfiguration,
                                    () => $"Image was updated for {mode.Type}");
                            }
                            catch (Exception e)
                            {
                                SLogger.LogException(SLogger.LogComponents.GameConfiguration, e);
                            }
                        }
                    }
                    else
                    {
                        SLogger.LogError(SLogger.LogComponents.GameConfiguration,
                            "Metadata in DownloaderOnImageDownloaded wasn't of GameConfigurationMode type");
                    }
                }
                else
                {
                    var errorMessage = www.error;
                    if (mode != null)
                        errorMessage += $": {mode.Image.URL} for {mode}";
                    // The third argument is true when the error text contains "404".
                    SLogger.LogError(SLogger.LogComponents.GameConfiguration,
                        errorMessage,
                        www.error.Contains(404.ToString()));
                }
            }

            // Events are raised only after the last pending check or download has finished. If a
            // round starts nothing, the count never changes and this method is not called, so
            // ImagesUpdated is not raised.
            if (_downloadCount != 0)
                return;

            // The handler is detached once nothing is pending, so image callbacks that arrive
            // later are no longer received here.
            _downloader.ImageDownloaded -= DownloaderOnImageDownloaded;
            SLogger.Log(SLogger.LogComponents.GameConfiguration,
                () => "Images Updated");
            OnImagesUpdated();
        }

        private void DownloadImage(GameConfigurationMode mode)
        {
            _downloadCount++;
            _downloader.DownloadImage(mode.Image.URL, mode);
        }

        private void OnConfigurationObtained()
        {
            ConfigurationObtained?.Invoke();
        }

        private void OnImagesUpdated()
        {
            ImagesUpdated?.Invoke();
        }

        /// <summary>
        /// Steps run in this order: deserialize, fall back, stamp the origin, apply defaults or
        /// save, override servers, post-process, set build flags, notify, report. Listeners of
        /// ConfigurationObtained therefore see the post-processed configuration and the updated
        /// Constants flags.
        /// </summary>
        private void ProcessDownloadedConfiguration()
        {
            var includeRawConfiguration = false;
            GameConfigurationOrigin configurationOrigin = GameConfigurationOrigin.None;
            SLogger.Log(SLogger.LogComponents.GameConfiguration,
                () => "Downloaded configuration: " + RawConfigurationText);
            var successfullyDeserialized = TryDeserializeConfiguration(RawConfigurationText, out _configuration);

            // A configuration that parses but has no modes is treated as a failed download, so the
            // fallback sources are tried.
            if (successfullyDeserialized && _configuration.Modes.Count == 0)
            {
                successfullyDeserialized = false;
                SLogger.LogError(SLogger.LogComponents.GameConfiguration,
                    "Downloaded configuration has 0 game modes");
            }

            try
            {
                if (successfullyDeserialized)
                {
                    configurationOrigin = GameConfigurationOrigin.Downloaded;
                    SLogger.Log(SLogger.LogComponents.GameConfiguration,
                        () => $"Downloaded configuration deserialized!\r\n{_configuration}");
                }
                else
                {
                    // Non-empty text that could not be used is attached to the report at the end;
                    // a null or empty download is not.
                    if (!string.IsNullOrEmpty(RawConfigurationText))
                        includeRawConfiguration = true;
                    // If reading a fallback source throws, the exception is logged and the origin
                    // stays None. _configuration then keeps whatever the first deserialize
                    // produced, and an empty one reaches the defaults branch below.
                    configurationOrigin = TryUseCachedOrAssetsConfiguration();
                }
            }
            catch (Exception e)
            {
                SLogger.LogException(SLogger.LogComponents.GameConfiguration, e);
            }

            _configuration.GameConfigurationOrigin = configurationOrigin;

            // This covers every route that produced no modes, including a failed cached or asset
            // parse, which leaves an empty GameConfiguration.
            if (_configuration.Modes.Count == 0)
            {
                SLogger.LogError(SLogger.LogComponents.GameConfiguration,
                    "Failed to deserialize or deserialized configuration contains 0 modes! Using fail-safe defaults GameConfiguration.UseDefaults()");
                _configuration.UseDefaults();
            }
            else if (successfullyDeserialized)
            {
                // The lowercase check catches "develop" in any letter case. Outside the Windows
                // editor, such a configuration is used but not saved, so it never becomes the
                // cached fallback.
                if (_configurationURL.ToLower().Contains("develop") && DeviceInfo.IsWindowsEditor == false)
                {
                    SLogger.LogError(SLogger.LogComponents.GameConfiguration,
                        "Configuration URL contains word 'develop': " + _configurationURL);
                }
                else
                {
                    SaveDownloadedToDefaultConfigurationFile(RawConfigurationText);
                    SaveDownloadedToCachedConfigurationFile(RawConfigurationText);
                }
            }

            // Runs before ProcessPostDeserialize, so post-processing sees the overridden servers.
            ReplaceServerIdsWithSavedInPrefs();

            _configuration.ProcessPostDeserialize(_optionsService.Options.PersistentDataPath);

            SLogger.SetLogToReportConfiguration(_configuration.LogToReportConfigurations);

            // Each flag is true when the other game type is absent. Only Creative modes gives
            // IsCreativeOnlyBuild true and IsSurvivalOnlyBuild false, and neither type makes both
            // true.
            Constants.IsCreativeOnlyBuild =
                Configuration.HasType(GameConfigurationType.Survival) == false;
            Constants.IsSurvivalOnlyBuild =
                Configuration.HasType(GameConfigurationType.Creative) == false;

            OnConfigurationObtained();
            SLogger.LogToReport(SLogger.LogComponents.GameConfiguration, "Configuration is " + configurationOrigin.ToString().SplitByCapitalLetter());
            if (includeRawConfiguration)
                SLogger.LogToReport(SLogger.LogComponents.GameConfiguration, "Raw Configuration Text\r\n" + RawConfigurationText);
        }

        /// <summary>
        /// In debug builds only, moves each mode to the server id saved in options for that mode
        /// id. A saved id with no matching server is logged and the mode is left unchanged.
        /// </summary>
        private void ReplaceServerIdsWithSavedInPrefs()
        {
            if (DeviceInfo.IsDebugBuild == false)
                return;
            var savedIds = _optionsService.Options.ModeServerDictionary;
            foreach (var conf in _configuration.Modes)
            {
                if (savedIds.ContainsKey(conf.Id))
                {
                    var savedServerId = savedIds[conf.Id];
                    if (conf.ServerId != savedServerId)
                    {
                        var server = _configuration.Servers.FirstOrDefault(s => s.Id == savedServerId);
                        if (server == null)
                        {
                            SLogger.LogError(SLogger.LogComponents.GameConfiguration,
                                "Can't find server with id: " + savedServerId);
                        }
                        else
                        {
                            // Server and ServerId are updated together so the object and its id
                            // keep pointing at the same server.
                            conf.Server = server;
                            conf.ServerId = savedServerId;
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Overwrites the file that TryUseCachedOrAssetsConfiguration prefers over the bundled
        /// asset.
        /// </summary>
        private void SaveDownloadedToCachedConfigurationFile(string rawConfigurationText)
        {
            _cachedConfigurationFIWrapper.WriteAllText(rawConfigurationText);
            SLogger.Log(SLogger.LogComponents.GameConfiguration,
                () => "Update DefaultGameConfiguration with downloaded configuration:\r\n" + rawConfigurationText);
        }

        private static void SaveDownloadedToDefaultConfigurationFile(string rawConfigurationText)
        {
        }

        private void SetCameraMode()
        {
            // A camera preference already stored under either key is left alone; only a player
            // without one gets a default taken from the mode.
            if (PlayerPrefs.HasKey("ThirdPersonCameraDistance") || PlayerPrefs.HasKey("EnableThirdPersonCamera"))
                return;
            var enableThirdPersonCamera = LastPlayedMode.ThirdPersonCameraDistance > 0;
            _optionsService.SetEnableThirdPersonCamera(enableThirdPersonCamera);

            if (enableThirdPersonCamera == false)
                return;

            // Maps the mode's distance to a setting: 5 gives 2, 10 gives 3, and any other positive
            // value, such as 7, gives 1.
            var thirdPersonCameraDistance = LastPlayedMode.ThirdPersonCameraDistance == 5
                ? 2
                : LastPlayedMode.ThirdPersonCameraDistance == 10
                    ? 3
                    : 1;
            _optionsService.SetThirdPersonCameraDistance(thirdPersonCameraDistance);
        }

        /// <summary>
        /// On any exception the error is logged and a new empty GameConfiguration is returned with
        /// false, so callers always get a non-null configuration.
        /// </summary>
        private static bool TryDeserializeConfiguration(string result, out GameConfiguration configuration)
        {
            using (TextReader reader = new StringReader(result))
            {
                try
                {
                    var xmlSerializer = new XmlSerializer(typeof(GameConfiguration));
                    // DTDs are ignored and no resolver is set, so the XML cannot make the reader
                    // load external resources.
                    var xmlReader = XmlReader.Create(reader,
                        new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null });
                    configuration = (GameConfiguration)xmlSerializer.Deserialize(xmlReader);
                    return true;
                }
                catch (Exception e)
                {
                    SLogger.LogException(SLogger.LogComponents.GameConfiguration, e);
                    configuration = new GameConfiguration();
                    return false;
                }
            }
        }

        /// <summary>
        /// Called only after the downloaded text was unusable, hence the error logged first. The
        /// cached file is preferred over the "DefaultGameConfiguration" text asset. The origin
        /// returned names the source that was read even if parsing it fails, and a failed parse
        /// leaves an empty configuration for the caller's zero-mode check.
        /// </summary>
        private GameConfigurationOrigin TryUseCachedOrAssetsConfiguration()
        {
            SLogger.LogError(SLogger.LogComponents.GameConfiguration,
                "Failed to deserialize configuration!");
            GameConfigurationOrigin configurationOrigin;
            string xmlText;
            if (_cachedConfigurationFIWrapper.Exists)
            {
                SLogger.Log(SLogger.LogComponents.GameConfiguration,
                    () => "Reading Cached XML configuration");
                xmlText = _cachedConfigurationFIWrapper.ReadAllText();
                configurationOrigin = GameConfigurationOrigin.Cached;
            }
            else
            {
                SLogger.Log(SLogger.LogComponents.GameConfiguration,
                    () => "Reading Assets XML configuration");
                xmlText = _resourceLoader.LoadTextAsset("DefaultGameConfiguration");
                configurationOrigin = GameConfigurationOrigin.Assets;
            }

            var deserialized = TryDeserializeConfiguration(xmlText, out _configuration);
            if (deserialized)
            {
                SLogger.Log(SLogger.LogComponents.GameConfiguration,
                    () => $"Default XML configuration deserialized successfully!\r\n{ _configuration}");
            }

            return configurationOrigin;
        }

        /// <summary>
        /// Runs on the main thread through AddTaskToMainThread. Every exit calls
        /// DownloaderOnImageDownloaded once, balancing the increment made when the HEAD request
        /// started.
        /// </summary>
        private void UpdateModeImageWebRequestFinished(IAsyncResult result, GameConfigurationMode mode)
        {
            HttpWebResponse webResponse;
            try
            {
                // The request object was passed as the async state, which lets EndGetResponse be
                // called here.
                webResponse = (HttpWebResponse)((WebRequest)result.AsyncState).EndGetResponse(result);
            }
            catch (WebException e)
            {
                SLogger.LogException(SLogger.LogComponents.GameConfiguration, e);
                DownloaderOnImageDownloaded(null, mode);
                return;
            }
            if (webResponse.StatusCode != HttpStatusCode.OK)
            {
                SLogger.LogWarning(SLogger.LogComponents.GameConfiguration,
                    () => $"WebRequestFinished webResponse.StatusCode == {webResponse.StatusCode} for {mode.Type}");
                DownloaderOnImageDownloaded(null, mode);
                return;
            }

            var lastWriteTime = Planet.Tools.Tools.GetLastWriteTime(mode.Image.File);
            // DateTime.Compare gives 1 only when the remote Last-Modified is later than the local
            // write time; equal or earlier dates keep the local file.
            var compareResult = DateTime.Compare(webResponse.LastModified, lastWriteTime);
            var remoteIsNewer = compareResult == 1;
            SLogger.Log(SLogger.LogComponents.GameConfiguration,
                () =>
                    $"{mode.Type}: remote image date: {webResponse.LastModified} {(remoteIsNewer ? ">" : compareResult == 0 ? "==" : "<")} local: {lastWriteTime}");

            // The download is counted before the HEAD check is released below. With one mode, the
            // count goes 1 → 2 → 1 and reaches 0 only when the image arrives, so ImagesUpdated is
            // not raised early.
            if (remoteIsNewer)
                DownloadImage(mode);
            webResponse.Close();
            DownloaderOnImageDownloaded(null, mode);
        }
    }
}
