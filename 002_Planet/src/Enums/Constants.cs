/*
 * Central store of the client's fixed settings: server endpoints and timeouts, UI option tables,
 * save file names, preference keys, localization sheet names and UI hierarchy paths. A few members
 * are computed rather than constant. ClientVersion is built once on first read and feeds
 * AdsConfigId and ConfigurationId, which the config URLs append to ConfigServerURL. The market
 * link is shared mutable state filled from three sources with a fixed priority. Setup code must
 * assign the two build-mode flags before anything reads them.
 */
#region Imports


using Planet.Tools;

using UnityEngine;

using Debug = UnityEngine.Debug;

#endregion

namespace Planet.Enums
{
	/// <summary>
	/// Проект развивается и развивается долго, поэтому константы сильно распиханы по разным классам.
	/// </summary>
	public static class Constants
	{
		///////////////////////////////////////////////////////////////////////////////////////////////////////
		// Defaults

		public const string AkkaServerAddress = "game.server.example";
		public const int AkkaServerPort = 443;
		public const int BadConnectionPingTime = 800;
		/// <summary>
		/// Действенное имя сервера загрузки конфигурации и рекламы.
		/// </summary>
		public static readonly string ServerHost = System.Environment.GetEnvironmentVariable("PLANET_SERVER_HOST") ?? "127.0.0.1";
		public static readonly string ConfigServerURL = "http://" + ServerHost;
		public const string ProblemReportServerUrl = "https://report.server.example/";
		public const int MillisecondsInOneSecond = 1000;
		public const int ConnectTimeout = 10000;
		public const int ReceiveTimeout = 0;
		public const int SendTimeout = 5000;
		public const int MaxReconnectAttemptsCount = 3;
		/// <summary>
		/// Returns a new dictionary on every read, so callers may modify it and labels reflect the
		/// current LangResources text. Keys are seconds and int.MaxValue means unlimited. The
		/// 30-second key is MinFieldOfView, which is 30, so changing that bound changes this key
		/// while its label stays "30".
		/// </summary>
		public static IndexedDictionary<int, string> AutoHideRentedChunksOptionValues
		{
			get
			{
				return new IndexedDictionary<int, string>
				{
					{ 10, "10 " + LangResources.ChunkRent.Seconds },
					{ 15, "15 " + LangResources.ChunkRent.Seconds },
					{ 20, "20 " + LangResources.ChunkRent.Seconds },
					{ 25, "25 " + LangResources.ChunkRent.Seconds },
					{ MinFieldOfView, "30 " + LangResources.ChunkRent.Seconds },
					{ int.MaxValue, LangResources.ChunkRent.Unlimited }
				};
			}
		}
		/// <summary>
		/// Fresh dictionary per read; keys 1 to 3 are option indices, not the meter values shown in
		/// the labels.
		/// </summary>
		public static IndexedDictionary<int, string> ThirdCameraDistanceValues
		{
			get
			{
				return new IndexedDictionary<int, string>
				{
					{ 1, "2 " + LangResources.Options.Meters },
					{ 2, "5 " + LangResources.Options.Meters },
					{ 3, "10 " + LangResources.Options.Meters }
				};
			}
		}
		/// <summary>
		/// The default of 60 lies inside the 30 to 110 range given by MinFieldOfView and
		/// MaxFieldOfView; keep it inside when changing the bounds.
		/// </summary>
		public const int DefaultFieldOfView = 60;
		public const int MaxFieldOfView = 110;
		public const int MinFieldOfView = 30;
		public const string DefaultSkinName = "Red";
		public const string DefaultSkinPackKey = "Default";
		public const int MinPasswordLength = 4;
		public const int MaxPasswordLength = 10;
		public const int MaxEmailLength = 254;
		public const int ParentalControlConfirmationCodeLength = 4;
		public const float LODCoeff = 0.5f;
		public const float ThirdPersonInteractionAngle = 160f;
		public const float ThirdPersonMaxHeadAngle = 60f;
		public const int MinChunkletRadius = 2;
		public const int MinChunkRentPeriod = 1;
		public const float EpsilonFloat = 0.001f;
		public const int GlobalShopId = 0;
		public const float ResizeIndexForStandalone = 0.75f;
		public const int TargetFrameRate = 60;
		public const int TtlHorizontalOffsetForDesktopApp = 29;
		public const int RoundTripRequestsCountForTimeSync = 10;
		public const string ScriptsGOName = "Scripts";
		public const string DefaultAdsConfigurationFileName = "DefaultAdsConfiguration";
		public const string DefaultGameConfigurationFileName = "DefaultGameConfiguration";
		///////////////////////////////////////////////////////////////////////////////////////////////////////
		// GameConfiguration load

		public static readonly string AdsConfigId = string.Format("{0}({1}-v{2})", "com.example.app", "googleplay", ClientVersion);

		/// <summary>
		/// Query part of ConfigurationURL, e.g.
		/// "id=com.example.app&amp;market=googleplay&amp;v=4.8.5".
		/// </summary>
		public static readonly string ConfigurationId = string.Format("id={0}&market={1}&v={2}", "com.example.app", "googleplay", ClientVersion);

		public static string AdsConfigURL { get { return ConfigServerURL + string.Format("/ad/plnt/{0}.php", AdsConfigId); } }

		public static string ConfigurationURL { get { return ConfigServerURL + "/config/php/Configuration.php?" + ConfigurationId; } }

		/// <summary>
		/// Follows IsYouCraftBuild, which is fixed to false, so this is always false.
		/// </summary>
		public static bool IsAlternativeDesign { get { return IsYouCraftBuild; } }

		/// <summary>
		/// Backed by a nullable field that must be assigned before any read; an unset value logs an
		/// error through SLogger and reads as false, the same as an explicit false for the caller.
		/// </summary>
		public static bool IsCreativeOnlyBuild
		{
			get
			{
				if (_isCreativeOnlyBuild != null)
				{
					return _isCreativeOnlyBuild.Value;
				}

				SLogger.LogError(SLogger.LogComponents.GameConfiguration, "_isCreativeOnlyBuild wasn't initialized!", false);
				return false;
			}
			set { _isCreativeOnlyBuild = value; }
		}

		/// <summary>
		/// Same contract as IsCreativeOnlyBuild: assign before reading, otherwise an error is
		/// logged and false returned.
		/// </summary>
		public static bool IsSurvivalOnlyBuild
		{
			get
			{
				if (_isSurvivalOnlyBuild != null)
				{
					return _isSurvivalOnlyBuild.Value;
				}

				SLogger.LogError(SLogger.LogComponents.GameConfiguration, "_isSurvivalOnlyBuild wasn't initialized!", false);
				return false;
			}
			set { _isSurvivalOnlyBuild = value; }
		}

		/// <summary>
		/// Read once from PlatformDependentConstants during type initialization; DefaultServer uses
		/// it, and initializers run in textual order, so this must stay above that declaration.
		/// </summary>
		public static bool IsUndergroundBuild { get; } = PlatformDependentConstants.IsUnderground;

		/// <summary>
		/// Host is the locale prefix, a dot and either the underground survival host or
		/// AkkaServerAddress, on port 443; for a prefix "xx" on a normal build that is
		/// "xx.game.server.example". Computed once, so a later locale change is not reflected.
		/// </summary>
		public static Couple<string, int> DefaultServer { get; } = new Couple<string, int>(Tools.Tools.LocalePrefix + "." + (IsUndergroundBuild ? "survival-ug.server.example" : AkkaServerAddress), AkkaServerPort);

		public static bool IsYouCraftBuild => false;
		/// <summary>
		/// On first read with nothing stored, builds the store link from the package id and caches
		/// it. From then on SetMarketURLFromProtocolSettings is ignored, so that setter only works
		/// if it runs before any read.
		/// </summary>
		public static string MarketURL { get { return _marketURL ?? (_marketURL = "market://details?id=" + "com.example.app"); } }

		/// <summary>
		/// Highest-priority source: a non-empty url replaces any stored value, including a cached
		/// default or a protocol-settings value; null or empty is ignored.
		/// </summary>
		public static void SetMarketURLFromConfiguration(string url)
		{
			if (string.IsNullOrEmpty(url))
			{
				return;
			}

			_marketURL = url;
			SLogger.Log(SLogger.LogComponents.GameConfiguration, () => "MarketURL is set from Configuration to: " + _marketURL, false);
		}

		/// <summary>
		/// Lowest-priority source: it fills _marketURL only while nothing is stored, so it never
		/// overrides the configuration value. Storing null leaves the getter free to fall back to
		/// the default.
		/// </summary>
		public static void SetMarketURLFromProtocolSettings(string url)
		{
			if (!string.IsNullOrEmpty(_marketURL))
			{
				return;
			}

			_marketURL = url;
			SLogger.Log(SLogger.LogComponents.GameConfiguration, () => "MarketURL is set from ProtocolSettings to: " + _marketURL, false);
		}
		///////////////////////////////////////////////////////////////////////////////////////////////////////
		// Versioning

		public static System.Version ClientVersion
		{
			// Built and cached on first read as 4.8.5 (2.8.5 if IsYouCraftBuild were true); its
			// three-part ToString, "4.8.5", is what AdsConfigId and ConfigurationId embed.
			get { return _clientVersion ?? (_clientVersion = new System.Version(IsYouCraftBuild ? 2 : 4, 8, 5)); }
		}


		public const int ClientBuildNumber = 82;
		public const string AppStoreLink = "https://itunes.apple.com/app/your-app/idYOUR_APP_ID";
		public const string AmazonLink = "http://www.amazon.com/your-app/dp/YOUR_ASIN/";
		public const string BlackBerryLink = "http://appworld.blackberry.com/webstore/content/YOUR_APP_ID/";
		/// rate us button will reappear after this number of game launches
		public static int RateUsPeriod = 10;
		/// <summary>
		/// Nullable so the build-mode getters can tell "never assigned" apart from false.
		/// </summary>
		private static System.Nullable<bool> _isCreativeOnlyBuild;
		private static System.Nullable<bool> _isSurvivalOnlyBuild;
		private static string _marketURL;
		private static System.Version _clientVersion;

		/// <summary>
		/// Save Directory Name
		/// </summary>
		public const string SaveDirName = "Saved";
		public const string RegionDirName = "region";
		public const string ScreenShotName = "screen.png";
		public const string LevelDatName = "level.dat";
		public const string SavedChunksName = "saved.chk";
		/// <summary>
		/// Format string with two placeholders; string.Format(McrName, 1, -2) gives "/r.1.-2.mcr".
		/// </summary>
		public const string McrName = "/r.{0}.{1}.mcr";
		public const string CreativeSaveDirName = "Creative";
		public const string SurvivalSaveDirName = "Survival";
		/// <summary>
		/// The stored key is the string value, not the member name. Renaming a member is harmless,
		/// but changing a string loses values saved under the old key.
		/// </summary>
		public static class Prefs
		{
			public const string AkkaServerAuthId = "AkkaServerAuthId";
			public const string AkkaServerAuthKey = "AkkaServerAuthKey";
			public const string ApplicationIsStarted = "ApplicationIsStarted";
			public const string AutoHideMyChunks = "AutoHideMyChunks";
			public const string BannerAdsCallsCount = "BannerAdsCallsCount";
			public const string BuildNumber = "BuildNumber";
			public const string ChangesRollbackWarningAlwaysShow = "ChangesRollbackWarningAlwaysShow";
			public const string ChatFilterSelection = "ChatFilterSelection";
			public const string ChatMessageColor = "ChatMessageColor";
			public const string ChunkLoadRadiusPref = "ChunkLoadRadius";
			public const string ClosestAvailableChunkAlertShow = "ClosestAvailableChunkAlertShow";
			public const string Coins = "Coins";
			public const string CreativeSpawnZoneWarningAlwaysShow = "CreativeSpawnZoneWarningAlwaysShow";
			public const string DeferredPurchasesPref = "DeferredPurchases";
			public const string DisableNight = "DisableNight";
			public const string EnableAutoHighlightMyChunks = "EnableAutoHighlightMyChunks";
			public const string EnableAverageFPS = "EnableAverageFPS";
			public const string EnableChat = "EnableChat";
			public const string EnableFPS = "EnableFPS";
			public const string EnableSkies = "EnableSkies";
			public const string EnableThirdPersonCamera = "EnableThirdPersonCamera";
			public const string EulaAccepted = "EulaAccepted";
			public const string FacebookIdKey = "FacebookIdKey";
			public const string FacebookNameKey = "FacebookNameKey";
			public const string FancyGraphics = "FancyGraphics";
			public const string FieldOfView = "FieldOfView";
			public const string FPSPref = "FPS";
			public const string FullscreenAdsCallsCount = "FullscreenAdsCallsCount";
			public const string GamesStarted = "GamesStarted";
			public const string GamesStartedAfterDeath = "GamesStartedAfterDeath";
			public const string GDPRConsent = "GDPRConsent";
			public const string HadEverRentedChunk = "HadEverRentedChunk";
			public const string HasEverChangedSkin = "HasEverChangedSkin";
			public const string HasSpecifiedGenderAge = "HasSpecifiedGenderAge";
			public const string HideMovePad = "HideMovePad";
			public const string HorizontalMovementMode = "HorizontalMovementMode";
			public const string HotKeysPref = "HotKeys";
			public const string InvertYAxisPref = "InvertYAxis";
			public const string IOSDeferredPurchasesPref = "IOSDeferredPurchases";
			public const string IsFlying = "IsFlying";
			public const string Language = "Language";
			public const string LastConnectionGameType = "LastConnectionGameType";
			public const string LastGameMode = "LastGameMode";
			public const string LastGameType = "LastGameType";
			public const string LastMapType = "LastMapType";
			public const string LastPlayedGameConfigurationMode = "LastPlayedGameConfigurationMode";
			public const string LastSessionType = "LastSessionType";
			public const string LastShownTip = "LastShownTip";
			public const string LeftHandedMode = "LeftHandedMode";
			public const string MusicValuePref = "MusicValue";
			public const string MutedEnemyIds = "MutedEnemyIds";
			public const string NotificationEnabled = "NotificationEnabled";
			public const string NotificationIds = "NotificationIds";
			public const string ParentalControlConfirmationCode = "ParentalControlConfirmationCode";
			public const string ParentalControlEmail = "ParentalControlEmail";
			public const string ParentalControlPassword = "ParentalControlPassword";
			public const string PlayerNamePref = "PlayerName";
			public const string Rated = "Rated";
			public const string RatedRoomIds = "RatedRoomIds";
			public const string RateUsPeriod = "RateUsPeriod";
			/// <summary>
			/// The stored key is exactly "RecentRomsIds"; keep it unchanged to keep reading
			/// existing values.
			/// </summary>
			public const string RecentRoomIds = "RecentRomsIds";
			public const string ServerAddress = "ServerAddresses";
			public const string SkinPackPref = "SkinPack";
			public const string SkinPref = "Skin";
			public const string SoundValuePref = "SoundValue";
			public const string SpawnZoneWarningAlwaysShow = "SpawnZoneWarningAlwaysShow";
			public const string SplitControlsMode = "SplitControlsMode";
			public const string TexturePack = "TexturePack";
			public const string ThirdPersonCameraDistance = "ThirdPersonCameraDistance";
			public const string TutorialEnabled = "TutorialEnabled";
			public const string UniqueIdentifier = "UniqueIdentifier";
			/// <summary>
			/// Stored under the "PasswordHash" key despite the member name.
			/// </summary>
			public const string Verify = "PasswordHash";
		}

		/// <summary>
		/// Each value equals its member name.
		/// </summary>
		public static class SheetNames
		{
			public const string Achievements = "Achievements";
			public const string ActionErrors = "ActionErrors";
			public const string Biomes = "Biomes";
			public const string Blocks = "Blocks";
			public const string Brewing = "Brewing";
			public const string ChunkRent = "ChunkRent";
			public const string Common = "Common";
			public const string DamageType = "DamageType";
			public const string Errors = "Errors";
			public const string Friendship = "Friendship";
			public const string Game = "Game";
			public const string Items = "Items";
			public const string MainMenu = "MainMenu";
			public const string Messages = "Messages";
			public const string Mobs = "Mobs";
			public const string OnlineHelpWindow = "OnlineHelpWindow";
			public const string Options = "Options";
			public const string OwnedRooms = "OwnedRooms";
			public const string ParentalControl = "ParentalControl";
			public const string Potions = "Potions";
			public const string Recipes = "Recipes";
			public const string SinglePlayer = "SinglePlayer";
			public const string Splashes = "Splashes";
			public const string StatusEffects = "StatusEffects";
			public const string Store = "Store";
			public const string StoreProducts = "StoreProducts";
			public const string Survival = "Survival";
			public const string Tips = "Tips";
			public const string Tutorial = "Tutorial";
			public const string Windows = "Windows";
		}

		/// <summary>
		/// Site offered while the servers are under maintenance; empty shows the maintenance window
		/// with its single button.
		/// </summary>
		public static class Maintenance
		{
			public const string WebSite = "";
		}

		public static class Support
		{
			public const string ForumUrl = "http://forum.studio.example/";
		}

		/// <summary>
		/// Paths are built by concatenation, so changing UiRoot or UiRootGame moves every path
		/// derived from it; e.g. UiRootToolboxShared is "UIRoot/Game/Toolbox/Shared".
		/// </summary>
		public static class Inject
		{
			public const string ActiveRootObject = "ActiveGameObject";
			public const string UiRoot = "UIRoot";
			public const string UiRootGame = UiRoot + "/Game";
			public const string UiRootGameHUD = UiRootGame + "/HUD";
			public const string UiRootGameSurvival = UiRootGame + "/Survival";
			public const string UiRootGameWindows = UiRootGame + "/Windows";
			public const string UiRootMainMenu = UiRoot + "/MainMenu";
			public const string UiRootModalWindowsPanel = UiRoot + "/ModalWindowsPanel";
			public const string UiRootShared = UiRoot + "/Shared";
			public const string UiRootToolbox = UiRootGame + "/Toolbox";
			public const string UiRootToolboxShared = UiRootToolbox + "/Shared";
			public const string UiRootTutorial = UiRoot + "/Tutorial";
			public const string UiRootTutorialOutline = UiRootTutorial + "/Outline";
		}
	}
}
