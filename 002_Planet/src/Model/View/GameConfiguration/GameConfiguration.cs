/*
 * Holds the game's mode and server setup as read from an XML document rooted at configuration, and
 * turns it into a ready-to-use state in ProcessPostDeserialize. After the serializer fills Modes,
 * Servers and the other elements, ProcessPostDeserialize must run before AvailableModes, HasMode
 * or HasType are used. It drops unreferenced servers, normalises server addresses, renumbers
 * duplicate mode ids, links each mode to its server and loads each mode's picture from disk or
 * bundled resources. It also gathers every mode's type into two private flag sets. UseDefaults
 * fills an empty instance with coded servers and modes, and ToString dumps the result for logging.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using Planet.Enums;
using Planet.Enums.View.GameConfiguration;
using Planet.Tools;
using Planet.Tools.Extensions;
using UnityEngine;
using Constants = Planet.Enums.Constants;
using Object = UnityEngine.Object;

namespace Planet.Model.View.GameConfiguration
{
    /// <summary>
    /// The two private flag fields stay unset until ProcessPostDeserialize runs, so the queries
    /// below log an error when they are called too early.
    /// </summary>
    [XmlRoot("configuration")]
    public class GameConfiguration
    {
        /// <summary>
        /// Union of the Type of every mode seen by ProcessPostDeserialize, including modes that are
        /// removed afterwards for being disabled; it stays null until that method has seen at least
        /// one mode.
        /// </summary>
        private GlobalGameType? _availableModes;

        /// <summary>
        /// Union of every GameConfigurationType whose name appears inside some mode's Type name; it
        /// stays None while nothing has matched.
        /// </summary>
        private GameConfigurationType _configurationType;

        public GlobalGameType AvailableModes
        {
            get
            {
                if (_availableModes.HasValue)
                {
                    return _availableModes.Value;
                }
                else
                {
                    // Before post-processing, the getter logs an error and returns the value with
                    // all bits of int.MaxValue set, so flag tests against it pass for every flag
                    // below the sign bit.
                    SLogger.LogError(SLogger.LogComponents.GameConfiguration, "GameConfiguration wasn't post processed");
                    return (GlobalGameType) int.MaxValue;
                }
            }
        }

        /// <summary>
        /// UseDefaults is the only place in this class that assigns CodedDefaults to it.
        /// </summary>
        public GameConfigurationOrigin GameConfigurationOrigin { get; set; }

        /// <summary>
        /// Set by GetGameModeImages during post-processing to the Images/MapType folder under the
        /// persistent data path; it stays null until then.
        /// </summary>
        [XmlIgnore]
        public DirectoryInfo ImagesDirectory { get; private set; }

        /// <summary>
        /// Each mode element becomes one entry, and post-processing stores its list position in
        /// Index.
        /// </summary>
        [XmlElement("mode")]
        public List<GameConfigurationMode> Modes { get; set; }

        [XmlElement("server")]
        public List<GameConfigurationServer> Servers { get; set; }

        [XmlElement("logConfiguration")]
        public List<LogToReportConfiguration> LogToReportConfigurations { get; set; }

        [XmlElement("skipMainMenu")]
        public bool SkipMainMenu { get; set; }

        /// <summary>
        /// Stays true when the element is missing from the XML, because the serializer only assigns
        /// the elements it finds.
        /// </summary>
        [XmlElement("showRemoveAds")]
        public bool ShowRemoveAds { get; set; } = true;

        /// <summary>
        /// Handed to Constants.SetMarketURLFromConfiguration at the end of post-processing.
        /// </summary>
        [XmlElement("marketURL")]
        public string MarketURL { get; set; }

        /// <summary>
        /// The lists are created here, so UseDefaults and post-processing can add to them even when
        /// the XML supplies no entries.
        /// </summary>
        public GameConfiguration()
        {
            Modes = new List<GameConfigurationMode>(6);
            Servers = new List<GameConfigurationServer>(3);
            LogToReportConfigurations = new List<LogToReportConfiguration>();
        }

        /// <summary>
        /// Tests the union collected by ProcessPostDeserialize. Before that it logs an error and
        /// answers false, unlike AvailableModes, which answers with all bits set.
        /// </summary>
        public bool HasMode(GlobalGameType mode)
        {
            if (_availableModes.HasValue)
            {
                return _availableModes.Value.HasFlagFast(mode);
            }
            SLogger.LogError(SLogger.LogComponents.GameConfiguration, "GameConfiguration wasn't post processed");
            return false;
        }

        /// <summary>
        /// Returns true when at least one of the given types is set in the collected configuration
        /// types, and false for an empty argument list. A None value is taken as a sign of missing
        /// post-processing and logs an error, but the check still runs.
        /// </summary>
        public bool HasType(params GameConfigurationType[] type)
        {
            if (_configurationType == GameConfigurationType.None)
            {
                SLogger.LogError(SLogger.LogComponents.GameConfiguration, "GameConfiguration wasn't post processed");
            }

            return type.Any(gameConfigurationType => _configurationType.HasFlagFast(gameConfigurationType));
        }

        public void ProcessPostDeserialize(string persistentDataPath)
        {
            // Pruning never empties a non-empty list, so the fallback below only applies when the
            // configuration had no servers at all.
            RemoveServersWithoutGameModes();

            if (Servers.Count == 0)
            {
                // The fallback server keeps the default Id of 0, and it gets no update urgency or
                // locale prefix, because those steps run only in the else branch.
                Servers.Add(new GameConfigurationServer
                {
                    Address = Constants.DefaultServer.First,
                    Port = Constants.DefaultServer.Second
                });
            }
            else
            {
                foreach (var server in Servers)
                {
                    SetServerUpdateUrgency(server);
                    AddLocalePrefix(server);
                }
            }

            // Ids are made unique before pictures are matched to modes by id prefix below.
            CheckForDuplicateIds();

            // Listing the image folder also creates it when it is missing.
            var gameModeImages = GetGameModeImages(persistentDataPath);
            var configurationTypes = Enum.GetValues(typeof(GameConfigurationType));

            for (var id = 0; id < Modes.Count; id++)
            {
                var gameConfigurationMode = Modes[id];
                // Index is the position before disabled modes are removed at the end, so it can
                // differ from a mode's final place in the list.
                gameConfigurationMode.Index = id;
                foreach (GameConfigurationType configurationType in configurationTypes)
                {
                    // This is a substring test on the enum names, not a flag test: a configuration
                    // type is set when its name occurs anywhere in the mode type's name.
                    if (gameConfigurationMode.Type.ToString().Contains(configurationType.ToString()))
                    {
                        _configurationType |= configurationType;
                    }
                }
                // The first mode starts the union, and each later mode is OR-ed into it.
                if (_availableModes.HasValue)
                {
                    _availableModes = _availableModes.Value | gameConfigurationMode.Type;
                }
                else
                {
                    _availableModes = gameConfigurationMode.Type;
                }

                // This step must come before the server lookup. It resets a singleplayer ServerId
                // to int.MinValue, so such modes normally find no server, and
                // DisableModeWithIncorrectServerId then leaves them enabled.
                RemoveServerIdForSingleplayerMode(gameConfigurationMode);

                // When several servers share an id, the first one in the list wins.
                var gameModeServer = GetServerById(gameConfigurationMode.ServerId);
                if (gameModeServer == null)
                {
                    DisableModeWithIncorrectServerId(gameConfigurationMode);
                }
                else
                {
                    SetServerForGameMode(gameConfigurationMode, gameModeServer);
                }

                foreach (var file in gameModeImages)
                {
                    // The match is by prefix, so mode 1 also takes a file named 12.png if that
                    // file is listed first. Negative ids such as -1 only match names that start
                    // with the minus sign.
                    if (file.Name.StartsWith(gameConfigurationMode.Id.ToString()) && file.Extension != ".dt")
                    {
                        gameConfigurationMode.Image.File = file;
                        break;
                    }
                }

                // A picture loaded from disk takes priority; the bundled resource named after the
                // mode type is loaded only when no texture was set.
                LoadGameModeTexture(gameConfigurationMode);
                if (gameConfigurationMode.Image.Texture == null)
                {
                    LoadBundledGameModeTexture(gameConfigurationMode);
                }
                AddServerToRelativeImageURL(gameConfigurationMode);
            }
            // Removal runs after the flag unions are built, so disabled modes still count in
            // AvailableModes and HasType.
            Modes.RemoveAll(m => !m.Enabled);
            RemoveSingleplayerModesForWeakDevices();

            Constants.SetMarketURLFromConfiguration(MarketURL);

            SLogger.Log(SLogger.LogComponents.GameConfiguration,
                () => $"Configuration post processed!\r\nConfigurationType: {_configurationType}\r\n{ToString()}");
        }

        /// <summary>
        /// Builds a multi-line dump for logs: a summary line, then one block per mode with its
        /// captions, then the log-report settings. The Server getter creates an empty server on
        /// first read, so the server block is printed for singleplayer modes too.
        /// </summary>
        public override string ToString()
        {
            var builder = new StringBuilder("PLNT Configuration. Modes count: ");
            builder.Append(Modes.Count);
            builder.Append(" disabled: ");
            builder.Append(Modes.Count(m => !m.Enabled));
            builder.Append("; Skip main menu: ");
            builder.Append(SkipMainMenu);
            builder.Append("; Show RemoveAds: ");
            builder.Append(ShowRemoveAds);
            foreach (var mode in Modes)
            {
                builder.AppendLine();
                builder.Append("Id: ");
                builder.Append(mode.Id);
                builder.Append(";\tType: ");
                builder.Append(mode.Type);
                builder.Append(";\tServerId: ");
                builder.Append(mode.ServerId);
                builder.Append(";\tRoomId: ");
                builder.Append(mode.RoomId);
                if (mode.Server != null)
                {
                    builder.Append(";\tServer: ");
                    // An empty address prints tabs in place of the host and port pair.
                    builder.Append(string.IsNullOrEmpty(mode.Server.Address)
                        ? "\t\t"
                        : mode.Server.FullAddress.ToString());
                    builder.Append(";\tRecommended Version: ");
                    builder.Append(mode.Server.RecommendedVersion);
                    builder.Append(";\tCritical Version: ");
                    builder.Append(mode.Server.CriticalVersion);
                }
                builder.Append(";\tThird Person Camera Distance: ");
                builder.Append(mode.ThirdPersonCameraDistance);
                builder.Append(";\tImage URL: ");
                builder.Append(mode.Image.URL);
                builder.Append(";\tBackground Color: ");
                builder.AppendLine(mode.Image.BackgroundColor.ToString());
                builder.Append("Captions:");
                foreach (var capitions in mode.Captions)
                {
                    builder.AppendLine();
                    builder.Append("\tLanguageCode: ");
                    builder.AppendLine(capitions.LanguageCode);
                    builder.Append("\t\tTop: ");
                    builder.AppendLine(capitions.Top);
                    builder.Append("\t\tBottom: ");
                    builder.Append(capitions.Bottom);
                }
            }
            builder.AppendLine();
            builder.Append("LogToReportConfigurations:");
            foreach (var logToReportConfiguration in LogToReportConfigurations)
            {
                builder.AppendLine();
                builder.Append("LogComponent: ");
                builder.Append(logToReportConfiguration.LogComponent);
                builder.Append("; Versions: ");
                builder.Append(logToReportConfiguration.Versions.ToJoinString("; "));
                builder.Append("; Filters: ");
                builder.Append(logToReportConfiguration.Filter.ToJoinString("; "));
            }
            return builder.ToString();
        }

        /// <summary>
        /// Fills an empty configuration with coded servers and modes; when any mode already exists,
        /// it only logs a warning. It does no post-processing, so ProcessPostDeserialize still has
        /// to follow before the mode queries work.
        /// </summary>
        public void UseDefaults()
        {
            if (Modes.Count > 0)
            {
                SLogger.LogWarning(SLogger.LogComponents.GameConfiguration,
                    () => "Trying to use defaults on already initialized class");
                return;
            }

            GameConfigurationOrigin = GameConfigurationOrigin.CodedDefaults;
            SkipMainMenu = false;
            ShowRemoveAds = true;
            // Server ids 10, 1 and 4 are the targets of the ServerId values in the coded modes
            // below.
            Servers.AddRange(new List<GameConfigurationServer>
            {
                new GameConfigurationServer
                {
                    Id = 10,
                    Address = "creative.server.example",
                    Port = 443
                },
                new GameConfigurationServer
                {
                    Id = 1,
                    Address = "survival.server.example",
                    Port = 443
                },
                new GameConfigurationServer
                {
                    Id = 4,
                    Address = "underground.server.example",
                    Port = 443
                }
            });
            Modes.AddRange(new List<GameConfigurationMode>
            {
                new GameConfigurationMode
                {
                    // In underground builds the multiplayer mode ids are raised by ten and these
                    // modes use server 4; other builds use server 1. Singleplayer modes get no
                    // ServerId, so it stays int.MinValue, and OwnedRooms gets no RoomId, so it
                    // stays long.MinValue.
                    Id = Constants.IsUndergroundBuild ? 11 : 1,
                    ServerId = Constants.IsUndergroundBuild ? 4 : 1,
                    RoomId = 2,
                    Type = GlobalGameType.Survival,
                    ThirdPersonCameraDistance = 0,
                    Image = new GameConfigurationImage
                    {
                        BackgroundColor = Constants.IsYouCraftBuild
                            ? new Color32(0x77, 0x23, 0x23, 0xFF)
                            : new Color32(0x32, 0x24, 0x85, 0xFF),
                        URL = GlobalGameType.Survival.ToString()
                    }
                },
                new GameConfigurationMode
                {
                    Id = Constants.IsUndergroundBuild ? 15 : 5,
                    ServerId = Constants.IsUndergroundBuild ? 4 : 1,
                    Type = GlobalGameType.OwnedRooms,
                    ThirdPersonCameraDistance = 5,
                    Image = new GameConfigurationImage
                    {
                        BackgroundColor = Constants.IsYouCraftBuild
                            ? new Color32(0x21, 0x74, 0x3F, 0xFF)
                            : new Color32(0x54, 0x1C, 0x58, 0xFF),
                        URL = GlobalGameType.OwnedRooms.ToString()
                    }
                },
                new GameConfigurationMode
                {
                    Id = Constants.IsUndergroundBuild ? 12 : 2,
                    ServerId = 4,
                    RoomId = Constants.IsUndergroundBuild ? 1 : 3,
                    Type = GlobalGameType.CreativeRenewable,
                    ThirdPersonCameraDistance = 5,
                    Image = new GameConfigurationImage
                    {
                        BackgroundColor = Constants.IsYouCraftBuild
                            ? new Color32(0x19, 0x74, 0xB4, 0xFF)
                            : new Color32(0x8F, 0x68, 0x01, 0xFF),
                        URL = GlobalGameType.CreativeRenewable.ToString()
                    }
                },
                new GameConfigurationMode
                {
                    Id = -1,
                    Type = GlobalGameType.SingleplayerSurvival,
                    ThirdPersonCameraDistance = 0,
                    Image = new GameConfigurationImage
                    {
                        BackgroundColor = Constants.IsYouCraftBuild
                            ? new Color32(0x74, 0x37, 0x21, 0xFF)
                            : new Color32(0x1E, 0x94, 0xAA, 0xFF),
                        URL = GlobalGameType.SingleplayerSurvival.ToString()
                    }
                },
                new GameConfigurationMode
                {
                    Id = -2,
                    Type = GlobalGameType.SingleplayerCreative,
                    ThirdPersonCameraDistance = 5,
                    Image = new GameConfigurationImage
                    {
                        BackgroundColor = Constants.IsYouCraftBuild
                            ? new Color32(0x4A, 0x21, 0x74, 0xFF)
                            : new Color32(0x01, 0x7B, 0x14, 0xFF),
                        URL = GlobalGameType.SingleplayerCreative.ToString()
                    }
                }
            });

            // The CreativeRentable mode, with id 0 on server 10, is added only outside underground
            // builds.
            if (!Constants.IsUndergroundBuild)
            {
                Modes.Add(new GameConfigurationMode
                {
                    Id = 0,
                    ServerId = 10,
                    RoomId = 1,
                    Type = GlobalGameType.CreativeRentable,
                    ThirdPersonCameraDistance = 5,
                    Image = new GameConfigurationImage
                    {
                        BackgroundColor = Constants.IsYouCraftBuild
                            ? new Color32(0x19, 0x7E, 0x78, 0xFF)
                            : new Color32(0x01, 0x84, 0xB6, 0xFF),
                        URL = GlobalGameType.CreativeRentable.ToString()
                    }
                });
            }
        }

        /// <summary>
        /// Prepends the locale prefix and a dot to host names; with prefix xx, the host a.b becomes
        /// xx.a.b. IPv4 literals and names that already start with the prefix are left unchanged,
        /// so a repeated call adds nothing.
        /// </summary>
        private static void AddLocalePrefix(GameConfigurationServer server)
        {
            var isAddress = Tools.Tools.ValidateIPv4(server.Address);
            var startsWith = server.Address.StartsWith($"{Tools.Tools.LocalePrefix}.");
            if (!isAddress && !startsWith)
            {
                server.Address = $"{Tools.Tools.LocalePrefix}.{server.Address}";
            }
        }

        /// <summary>
        /// Only URLs that start with a slash get the image host in front; absolute URLs and bare
        /// names, such as the type names used by UseDefaults, stay as they are.
        /// </summary>
        private static void AddServerToRelativeImageURL(GameConfigurationMode mode)
        {
            const string serverURL = "https://images.server.example";
            if (mode.Image.URL.StartsWith("/"))
            {
                mode.Image.URL = serverURL + mode.Image.URL;
            }
        }

        /// <summary>
        /// Keeps the first mode with each repeated id and gives every later one a new id counted up
        /// from the current maximum. Example: ids 1, 1, 3, 3 have a maximum of 3, so the second 1
        /// becomes 4 and the second 3 becomes 5.
        /// </summary>
        private void CheckForDuplicateIds()
        {
            const string duplicateIdError = "Duplicate GameMode ids";

            var ids = Modes.Select(i => i.Id).ToList();
            var duplicateValues = ids
                .GroupBy(i => i)
                .Where(g => g.Count() > 1)
                .Select(g => g.Key).ToList();

            if (duplicateValues.Count > 0)
            {
                SLogger.LogError(SLogger.LogComponents.GameConfiguration, duplicateIdError, true);
                var maxFreeId = ids.Max();
                foreach (var duplicateId in duplicateValues)
                {
                    var results = Modes.Where(i => i.Id == duplicateId).ToList();
                    for (var i = 0; i < results.Count; i++)
                    {
                        var result = results[i];
                        if (i != 0)
                        {
                            result.Id = ++maxFreeId;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only multiplayer modes are disabled here; they are then removed together with the other
        /// disabled modes at the end of post-processing.
        /// </summary>
        private static void DisableModeWithIncorrectServerId(GameConfigurationMode mode)
        {
            if (mode.IsSingleplayer) //Do not disable singleplayer modes
            {
                return;
            }

            SLogger.LogError(SLogger.LogComponents.GameConfiguration,
                $"Can't find server with id: {mode.ServerId}, disabling mode");
            mode.Enabled = false;
        }

        private FileInfo[] GetGameModeImages(string persistentDataPath)
        {
            ImagesDirectory = new DirectoryInfo(Path.Combine(persistentDataPath, "Images/MapType"));
            if (!ImagesDirectory.Exists)
            {
                ImagesDirectory.Create();
            }

            return ImagesDirectory.GetFiles();
        }

        /// <summary>
        /// Returns the first server with the given id, or null when there is none.
        /// </summary>
        private GameConfigurationServer GetServerById(int modeServerId)
        {
            return Servers.FirstOrDefault(s => s.Id == modeServerId);
        }

        private static void LoadBundledGameModeTexture(GameConfigurationMode mode)
        {
            // Unity's Resources.Load returns null when no asset has that path, so Texture can stay
            // null.
            mode.Image.Texture = Resources.Load<Texture2D>($"Images/MapType/{mode.Type}");
        }

        /// <summary>
        /// Reads the matched file and decodes it into a new texture. Any read or decode exception
        /// is logged and leaves Texture unset, so the caller falls back to the bundled picture.
        /// </summary>
        private static void LoadGameModeTexture(GameConfigurationMode mode)
        {
            if (mode.Image.File != null)
            {
                // The zero size is only a starting value; LoadImage resizes the texture to the
                // decoded image.
                var texture = new Texture2D(0, 0, TextureFormat.ARGB32, false);
                try
                {
                    var rawData = File.ReadAllBytes(mode.Image.File.FullName);
                    ImageConversion.LoadImage(texture, rawData);
                    if (texture.width == 8) //A width of 8 is treated as a stub texture
                    {
                        SLogger.LogError(SLogger.LogComponents.GameConfiguration, "Trying to set empty texture");
                    }
                    else
                    {
                        mode.Image.Texture = texture;
                    }
                }
                catch (Exception exception)
                {
                    SLogger.LogException(SLogger.LogComponents.GameConfiguration, exception);
                }
            }
        }

        /// <summary>
        /// Sets a singleplayer mode's ServerId back to int.MinValue, the unset value.
        /// DefaultConfigurationServerId keeps the XML value, because it was fixed on the first
        /// assignment.
        /// </summary>
        private static void RemoveServerIdForSingleplayerMode(GameConfigurationMode mode)
        {
            if (!mode.IsSingleplayer) //Warn only for singleplayer
            {
                return;
            }

            if (mode.ServerId == int.MinValue) //do not warn if we do not have any data in xml
            {
                return;
            }

            SLogger.LogWarning(SLogger.LogComponents.GameConfiguration, () =>
                $"Ignoring ServerId {mode.ServerId} for mode {mode}");
            mode.ServerId = int.MinValue;
        }

        /// <summary>
        /// Outside debug builds, keeps only the servers that some mode references. When none would
        /// remain, the whole list is kept.
        /// </summary>
        private void RemoveServersWithoutGameModes()
        {
            if (DeviceInfo.IsDebugBuild)
            {
                //Enable testing for non-prod servers
                return;
            }

            var filtered = Servers.Where(s => Modes.Any(m => m.ServerId == s.Id)).ToList();
            if (filtered.Count > 0)
            {
                Servers = filtered;
            }
        }

        /// <summary>
        /// On devices that are neither powerful nor Android, singleplayer modes are dropped, but
        /// only while an enabled multiplayer mode exists, so this step never empties the list.
        /// </summary>
        private void RemoveSingleplayerModesForWeakDevices()
        {
            var isPowerfulDevice = DeviceInfo.IsPowerfulDevice;
            var androidPlatform = DeviceInfo.Platform == DeviceInfo.PlatformType.Android;
            if (!isPowerfulDevice && !androidPlatform)
            {
                if (Modes.Any(m => m.Enabled && !m.IsSingleplayer))
                {
                    Modes.RemoveAll(m => m.IsSingleplayer);
                }
            }
        }

        /// <summary>
        /// Links the looked-up server to multiplayer modes only.
        /// </summary>
        private static void SetServerForGameMode(GameConfigurationMode mode, GameConfigurationServer server)
        {
            if (mode.IsSingleplayer) //SP modes should have no servers
            {
                return;
            }
            mode.Server = server;
        }

        /// <summary>
        /// A server becomes Critical when CriticalVersion exceeds 82, otherwise Recommended when
        /// RecommendedVersion does. 82 is also the default of both version fields in
        /// GameConfigurationServer, so a server without version attributes keeps the default
        /// urgency. Example: critical 80 and recommended 90 give Recommended.
        /// </summary>
        private static void SetServerUpdateUrgency(GameConfigurationServer server)
        {
            const int defaultVersion = 82;

            if (server.CriticalVersion > defaultVersion)
            {
                server.UpdateUrgency = ClientUpdateUrgency.Critical;
            }
            else if (server.RecommendedVersion > defaultVersion)
            {
                server.UpdateUrgency = ClientUpdateUrgency.Recommended;
            }
        }
    }
}
