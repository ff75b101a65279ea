/*
 * Read-only view of stored client options: graphics, camera, sound, controls, chat, tutorial and
 * rating state, ad counters, purchase queues, last played game and server choices, parental
 * control and auth data. Only Coins and GDPRUserConsentAvailable carry setters here. The extending
 * editable interface supplies setters for most of the other values. GetPrefByOptionsItemType
 * returns a value looked up by an options item kind.
 */
using System.Collections.Generic;
using Planet.Enums;
using Planet.Enums.View;
using Planet.Tools;
using protocol;
using UnityEngine;

namespace Planet.Model.Options
{
	public interface IOptions
	{
		bool ApplicationIsStarted { get; }

		int AverageFPSInterval { get; }

		int BannerAdsCallsCount { get; }

		bool ChangesRollbackWarningAlwaysShow { get; }

		List<string> ChatFilterSelectedItems { get; }

		string ChatMessageColor { get; }

		int ChunkletLookRadius { get; }

		/// <summary>
		/// One of two settable properties on this read view. The editable interface also offers
		/// SetCoins.
		/// </summary>
		long Coins { get; set; }

		GlobalGameType ConnectionGlobalGameType { get; }

		/// <summary>
		/// Предупреждение о попадании в зону запрета при смене игрового режима на Creative
		/// </summary>
		bool CreativeSpawnZoneWarningAlwaysShow { get; }

		string CurrentLanguage { get; }

		Dictionary<string, string> DeferredPurchases { get; }

		bool DisableNight { get; }

		bool EnableAutoHighlightMyChunks { get; }

		bool EnableChat { get; }

		bool EnableClouds { get; }

		bool EnableFPS { get; }

		bool EnableShadowProjector { get; }

		bool EnableThirdPersonCamera { get; }

		string FacebookId { get; }

		string FacebookName { get; }

		bool FancyGraphics { get; }

		int FieldOfView { get; }

		int FullscreenAdsCallsCount { get; }

		int GamesStarted { get; }

		int GamesStartedAfterDeath { get; }

		bool GameUpdated { get; }

		/// <summary>
		/// Settable here, unlike almost every other option on this interface.
		/// </summary>
		bool GDPRUserConsentAvailable { get; set; }

		bool HadEverRentedChunk { get; }

		bool HasEverChangedSkin { get; }

		bool HasSpecifiedGenderAge { get; }

		bool HideMovePad { get; }

		int HighlightRentedChunks { get; }

		bool HorizontalMovementMode { get; }

		bool InvertYAxis { get; }

		List<string> IOSDeferredPurchases { get; }

		bool IsFirstApplicationStartToday { get; }

		bool IsFlying { get; }

		bool IsLeftHandedMode { get; }

		/// <summary>
		/// The editable interface has no setter for this flag; it only has SetMusicVolume.
		/// </summary>
		bool IsMusicEnabled { get; }

		bool IsNotificationEnabled { get; }

		bool IsRated { get; }

		/// <summary>
		/// The editable interface has no setter for this flag; it only has SetSoundVolume.
		/// </summary>
		bool IsSoundEnabled { get; }

		bool IsSplitControlMode { get; }

		GameType LastConnectionGameType { get; }

		GameType LastGameType { get; }

		pGameMode LastGameMode { get; }

		/// <summary>
		/// Has no setter in the editable interface, unlike LastGameType and LastConnectionGameType.
		/// </summary>
		GlobalGameType LastGlobalGameType { get; }

		MapType LastMapType { get; }

		int LastPlayedGameConfigurationMode { get; }

		SessionType LastSessionType { get; }

		int LastShownTip { get; }

		/// <summary>
		/// Has no setter in the editable interface, unlike ChunkletLookRadius.
		/// </summary>
		int MaxChunkletRadius { get; }

		Dictionary<int, int> ModeServerDictionary { get; }

		float MusicVolume { get; }

		List<long> MutedEnemyIds { get; }

		string Nickname { get; }

		List<int> NotificationIds { get; }
		int ParentalControlConfirmationCode { get; }

		string ParentalControlEmail { get; }

		string ParentalControlPassword { get; }

		string PersistentDataPath { get; }

		IndexedDictionary<long, bool> RatedRoomsIds { get; }

		/// <summary>
		/// Сколько запусков игры должно пройти до первого и после последующих запросов об оценке игры,
		/// если оценка еще не поставлена
		/// </summary>
		int RateUsPeriod { get; }

		List<long> RecentRoomIds { get; }

		Dictionary<int, Couple<string, int>> ServerAddresses { get; }

		bool ShouldAskGenderAge { get; }

		long Skin { get; }

		float SoundVolume { get; }

		/// <summary>
		/// Предупреждение о попадании в зону запрета при входе в средоточие
		/// </summary>
		bool SpawnZoneWarningAlwaysShow { get; }

		TexturePack TexturePack { get; }

		int ThirdPersonCameraDistance { get; }

		bool TutorialEnabled { get; }

		string UniqueIdentifier { get; }

		string UserAuthEmail { get; }

		long UserAuthId { get; }

		string UserAuthKey { get; }

		/// <summary>
		/// Returns the value as object, so a caller must cast it to the type that option holds, and
		/// value types arrive boxed.
		/// </summary>
		object GetPrefByOptionsItemType(OptionsItemType key);
	}
}
