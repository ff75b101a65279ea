/*
 * Holds the player's locally kept preferences and session state as one object, read through
 * read-only properties and changed only through the matching Set methods. The exceptions are Coins
 * and GDPRUserConsentAvailable, which also have public setters. Most setters store the given value
 * or reference as is. A few properties are computed on every read from other stored fields: the
 * two global game types from the last game type and map type, music and sound enabled from their
 * volumes, and the chunklet radius limit from the device. GetPrefByOptionsItemType maps an options
 * menu item to the current value behind it, boxed as object.
 */
using System;
using System.Collections.Generic;
using Planet.Enums;
using UnityEngine;
using Planet.Enums.View;
using Planet.Tools;

#region Namespace
namespace Planet.Model.Options {
#endregion

    /// <summary>
    /// Plain settings holder: the Set methods do no persistence or change notification beyond the
    /// field write, except SetUniqueIdentifier, which also updates the logger.
    /// </summary>
    public class Options : IEditableOptions {
        /// <summary>
        /// Backing store for IsRated; SetIsRated reaches it through the property's private setter.
        /// </summary>
        private bool _isRated;

        #region Constructor
        /// <summary>
        /// Only three collections get an instance here. DeferredPurchases, IOSDeferredPurchases,
        /// MutedEnemyIds, NotificationIds, RatedRoomsIds and RecentRoomIds stay null until their
        /// setters run, so callers must handle null before those are set.
        /// </summary>
        public Options() {

            ChatFilterSelectedItems = new List<string>();
            ServerAddresses = new Dictionary<int, Couple<string, int>>();
            ModeServerDictionary = new Dictionary<int, int>();
        }
        #endregion
#pragma warning disable 1591

        #region Properties
        #region IOptions
        public
        bool ApplicationIsStarted {
            get;
            private set;
        }

        public
        int AverageFPSInterval {
            get;
            private set;
        }

        public
        int BannerAdsCallsCount {
            get;
            private set;
        }

        public
        bool ChangesRollbackWarningAlwaysShow {
            get;
            private set;
        }

        /// <summary>
        /// Starts as the empty list from the constructor; SetChatFilterSelection swaps in the
        /// caller's list object itself, so later edits to that list show up here.
        /// </summary>
        public
        List<string> ChatFilterSelectedItems {
            get;
            private set;
        }

        public
        string ChatMessageColor {
            get;
            private set;
        }

        public
        int ChunkletLookRadius {
            get;
            private set;
        }

        /// <summary>
        /// Writable directly as well as through SetCoins; both paths do the same plain assignment.
        /// </summary>
        public
        long Coins {
            get;
            set;
        }

        /// <summary>
        /// Game type of the last connection, folded into a global category using
        /// LastConnectionGameType and LastMapType. Creative depends on the map: Original or Earth
        /// gives CreativeRentable, and Islands gives CreativeRenewable. Unlike LastGlobalGameType,
        /// the single-player and tutorial types all collapse to Survival here.
        /// </summary>
        public
        GlobalGameType ConnectionGlobalGameType {
            get {
                switch (LastConnectionGameType) {
                case GameType.Creative:
                    // The map type is read only for Creative, so a stale LastMapType matters only
                    // when the last connection was creative.
                    switch (LastMapType) {
                    case MapType.Original:
                    case MapType.Earth:
                        return GlobalGameType.CreativeRentable;
                    case MapType.Islands:
                        return GlobalGameType.CreativeRenewable;
                    default:
                        // Creative with a map type outside Original, Earth and Islands throws
                        // instead of falling back, so any new MapType value must be added here and
                        // in LastGlobalGameType.
                        throw new ArgumentOutOfRangeException();
                    }
                case GameType.Survival:
                // Example: SingleplayerCreative lands here and reports Survival, not a creative
                // category.
                case GameType.SingleplayerSurvival:
                case GameType.SingleplayerCreative:
                case GameType.Tutorial:
                    return GlobalGameType.Survival;
                default:
                    // Any other game type, including values added later, reports CreativeRentable.
                    return GlobalGameType.CreativeRentable;
                }
            }
        }

        public
        bool CreativeSpawnZoneWarningAlwaysShow {
            get;
            private set;
        }

        public
        string CurrentLanguage {
            get;
            private set;
        }

        /// <summary>
        /// Null until SetDeferredPurchases is called, because the constructor does not create it.
        /// </summary>
        public
        Dictionary<string, string> DeferredPurchases { get; private set; }

        public
        bool DisableNight {
            get;
            private set;
        }

        public
        bool EnableAutoHighlightMyChunks {
            get;
            private set;
        }

        public
        bool EnableChat {
            get;
            private set;
        }

        public
        bool EnableClouds {
            get;
            private set;
        }

        public
        bool EnableFPS {
            get;
            private set;
        }

        public
        bool EnableShadowProjector {
            get;
            private set;
        }

        public
        bool EnableThirdPersonCamera {
            get;
            private set;
        }

        public
        string FacebookId {
            get;
            private set;
        }

        public
        string FacebookName {
            get;
            private set;
        }


        public
        bool FancyGraphics {
            get;
            private set;
        }

        /// <summary>
        /// Holds whatever SetFieldOfView was given, with no range check.
        /// </summary>
        public
        int FieldOfView {
            get;
            private set;
        }
       
        public
        int FullscreenAdsCallsCount {
            get;
            private set;
        }

        public
        int GamesStarted { get; private set; }

        public
        int GamesStartedAfterDeath {
            get;
            private set;
        }

        public
        bool GameUpdated {
            get;
            private set;
        }

        /// <summary>
        /// Public setter, so it can change without SetGDPRUserConsent; both write the same
        /// property.
        /// </summary>
        public
        bool GDPRUserConsentAvailable {
            get;
            set;
        }

        public
        bool HadEverRentedChunk {
            get;
            private set;
        }

        public
        bool HasEverChangedSkin {
            get;
            private set;
        }

        public
        bool HasSpecifiedGenderAge {
            get;
            private set;
        }

        public
        bool HideMovePad {
            get;
            private set;
        }

        public
        int HighlightRentedChunks {
            get;
            private set;
        }

        public
        bool HorizontalMovementMode {
            get;
            private set;
        }

        public
        bool InvertYAxis {
            get;
            private set;
        }

        /// <summary>
        /// Null until SetIOSDeferredPurchases is called.
        /// </summary>
        public
        List<string> IOSDeferredPurchases { get; private set; }

        public
        bool IsFirstApplicationStartToday {
            get;
            private set;
        }

        public
        bool IsFlying {
            get;
            private set;
        }

        public
        bool IsLeftHandedMode {
            get;
            private set;
        }

        /// <summary>
        /// Derived from the volume on every read, with no separate flag: a MusicVolume of 0, or any
        /// negative value, reads as disabled.
        /// </summary>
        public
        bool IsMusicEnabled {
            get {
                return MusicVolume > 0f;
            }
        }

        public
        bool IsNotificationEnabled {
            get;
            private set;
        }

        /// <summary>
        /// Wraps an explicit field rather than an auto-property; the result is the same, and only
        /// SetIsRated writes it.
        /// </summary>
        public
        bool IsRated {
            get {
                return _isRated;
            }
            private set {
                _isRated = value;
            }
        }

        /// <summary>
        /// Works like IsMusicEnabled but reads SoundVolume. GetPrefByOptionsItemType reports this
        /// value for the EnableSound item.
        /// </summary>
        public
        bool IsSoundEnabled {
            get {
                return SoundVolume > 0f;
            }
        }

        public
        bool IsSplitControlMode {
            get;
            private set;
        }

        public
        GameType LastConnectionGameType {
            get;
            private set;
        }

        public
        GameType LastGameType {
            get;
            private set;
        }

        public
        protocol.pGameMode LastGameMode {
            get;
            private set;
        }

        /// <summary>
        /// Game type of the last played game, folded into a global category using LastGameType and
        /// LastMapType. It keeps single-player types distinct: SingleplayerCreative and
        /// SingleplayerSurvival return their own categories. Survival and Tutorial give Survival,
        /// and Creative splits by map as in ConnectionGlobalGameType.
        /// </summary>
        public
        GlobalGameType LastGlobalGameType {
            get {
                switch (LastGameType) {
                case GameType.Survival:
                case GameType.Tutorial:
                    return GlobalGameType.Survival;
                case GameType.Creative:
                    switch (LastMapType) {
                    case MapType.Original:
                    case MapType.Earth:
                        return GlobalGameType.CreativeRentable;
                    case MapType.Islands:
                        return GlobalGameType.CreativeRenewable;
                    default:
                        // Same throwing rule as ConnectionGlobalGameType for a creative game on an
                        // unlisted map type.
                        throw new ArgumentOutOfRangeException();
                    }
                case GameType.SingleplayerCreative:
                    return GlobalGameType.SingleplayerCreative;
                case GameType.SingleplayerSurvival:
                    return GlobalGameType.SingleplayerSurvival;
                default:
                    // Unlisted game types fall back to CreativeRentable.
                    return GlobalGameType.CreativeRentable;
                }
            }
        }

        public
        MapType LastMapType {
            get;
            private set;
        }

        public
        int LastPlayedGameConfigurationMode {
            get;
            private set;
        }

        public
        SessionType LastSessionType {
            get;
            private set;
        }

        public
        int LastShownTip {
            get;
            private set;
        }

        /// <summary>
        /// Upper limit for the chunklet radius, computed on each read from the device and not
        /// stored. Checks run in order and the first match wins. In the editor the limit is 10. On
        /// Android it is 4 whatever the device tier. Elsewhere a device that is not
        /// IsPowerfulDevice2Tier gets 4, and a powerful one gets 6. ChunkletLookRadius is not
        /// checked against this limit in this class.
        /// </summary>
        public
        int MaxChunkletRadius {
            get {
                if (DeviceInfo.IsEditor) {
                    return 10;
                }
                if (DeviceInfo.Platform == DeviceInfo.PlatformType.Android) {
                    return 4;
                }

                if (!DeviceInfo.IsPowerfulDevice2Tier) {
                    return 4;
                }

                return 6;
            }
        }

        /// <summary>
        /// Starts empty from the constructor; SetModeServerDictionary replaces the whole dictionary
        /// rather than merging entries.
        /// </summary>
        public
        Dictionary<int, int> ModeServerDictionary {
            get;
            private set;
        }

        public
        float MusicVolume {
            get;
            private set;
        }

        /// <summary>
        /// Null until SetMutedEnemyIds is called.
        /// </summary>
        public
        List<long> MutedEnemyIds {
            get;
            private set;
        }

        public
        string Nickname {
            get;
            private set;
        }


        public
        List<int> NotificationIds {
            get;
            private set;
        }

        public
        int ParentalControlConfirmationCode {
            get;
            private set;
        }

        public
        string ParentalControlEmail {
            get;
            private set;
        }

        public
        string ParentalControlPassword {
            get;
            private set;
        }

        public
        string PersistentDataPath {
            get;
            private set;
        }


        /// <summary>
        /// Null until SetRatedRoomsIds is called.
        /// </summary>
        public
        IndexedDictionary<long, bool> RatedRoomsIds {
            get;
            private set;
        }

        public
        int RateUsPeriod {
            get;
            private set;
        }

        public
        List<long> RecentRoomIds {
            get;
            private set;
        }

        /// <summary>
        /// Keyed by int, with a Couple of string and int per key. Starts empty, and
        /// SetServerAddresses replaces it wholesale.
        /// </summary>
        public
        Dictionary<int, Couple<string, int>> ServerAddresses {
            get;
            private set;
        }

        /// <summary>
        /// Should we ask gender, age from popup or options
        /// </summary>
        public
        bool ShouldAskGenderAge {
            get;
            private set;
        }

        public
        long Skin {
            get;
            private set;
        }

        public
        float SoundVolume {
            get;
            private set;
        }

        public
        bool SpawnZoneWarningAlwaysShow {
            get;
            private set;
        }

        public
        TexturePack TexturePack {
            get;
            private set;
        }

        public
        int ThirdPersonCameraDistance {
            get;
            private set;
        }

        public
        bool TutorialEnabled {
            get;
            private set;
        }

        public
        string UniqueIdentifier {
            get;
            private set;
        }

        public
        string UserAuthEmail {
            get;
            private set;
        }

        public
        long UserAuthId {
            get;
            private set;
        }


        public
        string UserAuthKey {
            get;
            private set;
        }
        #endregion
        #endregion

        #region Methods
        #region IEditableOptions

        public
        void SetApplicationIsStarted(bool value) {
            ApplicationIsStarted = value;
        }

        /// <summary>
        /// Clamps negatives to zero and passes larger values through: -5 stores 0, 0 stores 0, 3
        /// stores 3.
        /// </summary>
        public
        void SetAverageFPSInterval(int value) {
            AverageFPSInterval = value < 0 ? 0 : value;
        }

        public
        void SetBannerAdsCallsCount(int value) {
            BannerAdsCallsCount = value;
        }

        public
        void SetChangesRollbackWarningAlwaysShow(bool value) {
            ChangesRollbackWarningAlwaysShow = value;
        }

        /// <summary>
        /// Stores the reference without copying; passing null replaces the constructor's empty list
        /// with null.
        /// </summary>
        public
        void SetChatFilterSelection(List<string> selectedItems) {
            ChatFilterSelectedItems = selectedItems;
        }

        public
        void SetChatMessageColor(string value) {
            ChatMessageColor = value;
        }

        public
        void SetChunkletLookRadius(int value) {
            ChunkletLookRadius = value;
        }

        public
        void SetCoins(long value) {
            Coins = value;
        }

        public
        void SetCreativeSpawnZoneWarningAlwaysShow(bool value) {
            CreativeSpawnZoneWarningAlwaysShow = value;
        }

        public
        void SetDeferredPurchases(Dictionary<string, string> value) {
            DeferredPurchases = value;
        }

        public
        void SetDisableNight(bool value) {
            DisableNight = value;
        }

        public
        void SetEnableAutoHighlightMyChunks(bool value) {
            EnableAutoHighlightMyChunks = value;
        }

        public
        void SetEnableChat(bool value) {
            EnableChat = value;
        }

        public
        void SetEnableClouds(bool value) {
            EnableClouds = value;
        }

        public
        void SetEnableFPS(bool value) {
            EnableFPS = value;
        }

        public
        void SetEnableShadowProjector(bool value) {
            EnableShadowProjector = value;
        }

        public
        void SetEnableThirdPersonCamera(bool value) {
            EnableThirdPersonCamera = value;
        }

        public
        void SetFacebookId(string facebookId) {
            FacebookId = facebookId;
        }

        public
        void SetFacebookName(string facebookName) {
            FacebookName = facebookName;
        }

        public
        void SetFancyGraphics(bool value) {
            FancyGraphics = value;
        }

        /// <summary>
        /// Skips the write when the value is unchanged; otherwise stores it with no bounds check.
        /// </summary>
        public
        void SetFieldOfView(int value) {
            if (FieldOfView == value) {
                return;
            }

            FieldOfView = value;
        }

        public
        void SetFullscreenAdsCallsCount(int value) {
            FullscreenAdsCallsCount = value;
        }

        public
        void SetGamesStarted(int value) {
            GamesStarted = value;
        }

        public
        void SetGamesStartedAfterDeath(int count) {
            GamesStartedAfterDeath = count;
        }

        public
        void SetGameUpdated(bool gameUpdated) {
            GameUpdated = gameUpdated;
        }

        /// <summary>
        /// Same effect as assigning GDPRUserConsentAvailable directly.
        /// </summary>
        public
        void SetGDPRUserConsent(bool haveUserConsent) {
            GDPRUserConsentAvailable = haveUserConsent;
        }

        public
        void SetHadEverRentedChunk(bool value) {
            HadEverRentedChunk = value;
        }

        public
        void SetHasEverChangedSkin(bool everChangedSkin) {
            HasEverChangedSkin = everChangedSkin;
        }

        public
        void SetHasSpecifiedGenderAge(bool hasSpecifiedGenderAge) {
            HasSpecifiedGenderAge = hasSpecifiedGenderAge;
        }

        public
        void SetHideMovePad(bool value) {
            HideMovePad = value;
        }

        public
        void SetHighlightRentedChunks(int value) {
            HighlightRentedChunks = value;
        }

        public
        void SetHorizontalMovementMode(bool value) {
            HorizontalMovementMode = value;
        }

        public
        void SetInvertYAxis(bool value) {
            InvertYAxis = value;
        }

        public
        void SetIOSDeferredPurchases(List<string> value) {
            IOSDeferredPurchases = value;
        }

        public
        void SetIsFirstApplicationStartToday(bool value) {
            IsFirstApplicationStartToday = value;
        }

        public
        void SetIsFlying(bool value) {
            IsFlying = value;
        }

        public
        void SetIsLeftHandedMode(bool value) {
            IsLeftHandedMode = value;
        }

        public
        void SetIsNotificationEnabled(bool value) {
            IsNotificationEnabled = value;
        }

        /// <summary>
        /// Goes through IsRated's private setter, which writes _isRated.
        /// </summary>
        public
        void SetIsRated(bool value) {
            IsRated = value;
        }

        public
        void SetIsSplitControlMode(bool value) {
            IsSplitControlMode = value;
        }

        public
        void SetLanguage(string value) {
            CurrentLanguage = value;
        }

        /// <summary>
        /// Feeds ConnectionGlobalGameType; LastGameType and LastGlobalGameType are untouched, so
        /// the two game types can differ.
        /// </summary>
        public
        void SetLastConnectionGameType(GameType gameType) {
            LastConnectionGameType = gameType;
        }

        public
        void SetLastGameMode(protocol.pGameMode gameMode) {
            LastGameMode = gameMode;
        }

        /// <summary>
        /// Feeds LastGlobalGameType only.
        /// </summary>
        public
        void SetLastGameType(GameType gameType) {
            LastGameType = gameType;
        }

        /// <summary>
        /// Shared by both global game type properties, and read by them only when the matching game
        /// type is Creative.
        /// </summary>
        public
        void SetLastMapType(MapType mapType) {
            LastMapType = mapType;
        }

        public
        void SetLastPlayedGameConfigurationMode(int value) {
            LastPlayedGameConfigurationMode = value;
        }

        public
        void SetLastSessionType(SessionType sessionType) {
            LastSessionType = sessionType;
        }

        public
        void SetLastShownTip(int value) {
            LastShownTip = value;
        }

        public
        void SetModeServerDictionary(Dictionary<int, int> dictionary) {
            ModeServerDictionary = dictionary;
        }

        /// <summary>
        /// No clamping, so the stored value decides IsMusicEnabled directly: 0.5 reads as enabled,
        /// 0 as disabled.
        /// </summary>
        public
        void SetMusicVolume(float value) {
            MusicVolume = value;
        }

        public
        void SetMutedEnemyIds(List<long> value) {
            MutedEnemyIds = value;
        }

        public
        void SetNickname(string value) {
            Nickname = value;
        }

        public
        void SetNotificationIds(List<int> value) {
            NotificationIds = value;
        }

        public
        void SetParentalControlConfirmationCode(int value) {
            ParentalControlConfirmationCode = value;
        }

        public
        void SetParentalControlEmail(string value) {
            ParentalControlEmail = value;
        }

        public
        void SetParentalControlPassword(string value) {
            ParentalControlPassword = value;
        }

        public
        void SetPersistentDataPath(string path) {
            PersistentDataPath = path;
        }

        public
        void SetRatedRoomsIds(IndexedDictionary<long, bool> value) {
            RatedRoomsIds = value;
        }

        public
        void SetRateUsPeriod(int value) {
            RateUsPeriod = value;
        }

        public
        void SetRecentRoomIds(List<long> value) {
            RecentRoomIds = value;
        }

        public
        void SetServerAddresses(Dictionary<int, Couple<string, int>> value) {
            ServerAddresses = value;
        }

        public
        void SetShouldAskGenderAge(bool shouldAskGenderAndAge) {
            ShouldAskGenderAge = shouldAskGenderAndAge;
        }

        public
        void SetSkin(long value) {
            Skin = value;
        }

        /// <summary>
        /// No clamping; IsSoundEnabled and the EnableSound preference follow this value.
        /// </summary>
        public
        void SetSoundVolume(float value) {
            SoundVolume = value;
        }

        public
        void SetSpawnZoneWarningAlwaysShow(bool value) {
            SpawnZoneWarningAlwaysShow = value;
        }

        public
        void SetTexturePack(TexturePack value) {
            TexturePack = value;
        }

        public
        void SetThirdPersonCameraDistance(int value) {
            ThirdPersonCameraDistance = value;
        }

        public
        void SetTutorialEnabled(bool value) {
            TutorialEnabled = value;
        }

        /// <summary>
        /// Also copies the identifier into SLogger.DevicePin, so the logger gets the same value in
        /// the same call; the order matters because the property is read back after being set.
        /// </summary>
        public
        void SetUniqueIdentifier(string id) {
            UniqueIdentifier = id;
            SLogger.DevicePin = UniqueIdentifier;
        }

        public
        void SetUserAuthEmail(string value) {
            UserAuthEmail = value;
        }

        public
        void SetUserAuthId(long value) {
            UserAuthId = value;
        }

        public
        void SetUserAuthKey(string value) {
            UserAuthKey = value;
        }
        #endregion
#pragma warning restore 1591

        /// <summary>
        /// Get user preferences by key
        /// </summary>
        /// <param name="key">pref key</param>
        /// <returns>user pref</returns>
        public
        object GetPrefByOptionsItemType(OptionsItemType key) {
            // The caller has to cast the result: value-type settings come back boxed, strings as
            // is, and null means no value for that item.
            switch (key) {
            case OptionsItemType.Nickname:
                return Nickname;
            case OptionsItemType.Skin:
                return Skin;
            case OptionsItemType.EnableThirdPersonCamera:
                return EnableThirdPersonCamera;
            case OptionsItemType.EnableSound:
                // Sound has no stored flag, so this reports the volume-derived IsSoundEnabled.
                return IsSoundEnabled;
            case OptionsItemType.DisableNight:
                return DisableNight;
            case OptionsItemType.EnableClouds:
                return EnableClouds;
            case OptionsItemType.FancyGraphics:
                return FancyGraphics;
            case OptionsItemType.InvertYAxis:
                return InvertYAxis;
            case OptionsItemType.SplitControls:
                return IsSplitControlMode;
            case OptionsItemType.HorizontalMovementMode:
                return HorizontalMovementMode;
            case OptionsItemType.HideMovePad:
                return HideMovePad;
            case OptionsItemType.EnableTutorial:
                return TutorialEnabled;
            // All five texture items return the same current TexturePack, so callers compare it
            // with the item to tell which one is selected.
            case OptionsItemType.ModernTexture:
            case OptionsItemType.TechnologyTexture:
            case OptionsItemType.MedievalTexture:
            case OptionsItemType.TronTexture:
            case OptionsItemType.DefaultTexture:
                return TexturePack;
            case OptionsItemType.EnableNotifications:
                return IsNotificationEnabled;
            case OptionsItemType.EnableAutoHighlightMyChunks:
                return EnableAutoHighlightMyChunks;
            case OptionsItemType.ParentalControlEmail:
                return ParentalControlEmail;
            case OptionsItemType.ParentalControlPassword:
                return ParentalControlPassword;
            case OptionsItemType.EnableChat:
                return EnableChat;
            // View distance is stored as ChunkletLookRadius.
            case OptionsItemType.ViewDistance:
                return ChunkletLookRadius;
            case OptionsItemType.HighlightRentedChunks:
                return HighlightRentedChunks;
            case OptionsItemType.FieldOfView:
                return FieldOfView;
            case OptionsItemType.EnableFPS:
                return EnableFPS;
            case OptionsItemType.AverageFPSInterval:
                return AverageFPSInterval;
            case OptionsItemType.ThirdPersonCameraDistance:
                return ThirdPersonCameraDistance;
            case OptionsItemType.EnableShadowProjector:
                return EnableShadowProjector;
            case OptionsItemType.UserAuthEmail:
                return UserAuthEmail;
            // These items have no stored value behind them and return null without a warning.
            case OptionsItemType.None:
            case OptionsItemType.ParentalControl:
            case OptionsItemType.RestoreDefaults:
            case OptionsItemType.UserAuthPassword:
            case OptionsItemType.All:
                return null;
            // Any other item logs a warning and also returns null, so a new OptionsItemType that
            // is not mapped here reads as null.
            default:
                SLogger.LogWarning(() => string.Format("Unsupported OptionsItemType: {0}", key));
                return null;
            }
        }

        #endregion
    }
}
