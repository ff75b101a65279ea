/*
 * Write side of the options model. It extends the read-only options with setters for stored
 * preferences: graphics, camera and controls, chat, ad counters, deferred purchases, rating state,
 * parental control, last played game and server choices, and auth details. Code that only reads
 * settings can depend on the base interface, while code that changes them takes this one. Each
 * setter takes the same type that the matching read property returns, including the indexed
 * dictionary of rated rooms and the server address map.
 */
using System.Collections.Generic;
using Planet.Enums;
using Planet.Enums.View;
using Planet.Tools;
using protocol;
using UnityEngine;

namespace Planet.Model.Options
{
	public interface IEditableOptions : IOptions
	{
		void SetApplicationIsStarted(bool value);

		void SetAverageFPSInterval(int value);

		void SetBannerAdsCallsCount(int value);

		void SetChangesRollbackWarningAlwaysShow(bool value);

		void SetChatFilterSelection(List<string> selectedItems);

		void SetChatMessageColor(string value);

		void SetChunkletLookRadius(int value);

		/// <summary>
		/// The base interface also has a settable Coins property, so the coin value can be changed
		/// through either path.
		/// </summary>
		void SetCoins(long value);

		void SetCreativeSpawnZoneWarningAlwaysShow(bool value);

		void SetDeferredPurchases(Dictionary<string, string> value);

		void SetDisableNight(bool value);

		void SetEnableAutoHighlightMyChunks(bool value);

		void SetEnableChat(bool value);

		void SetEnableClouds(bool value);

		void SetEnableFPS(bool value);

		void SetEnableShadowProjector(bool enable);

		void SetEnableThirdPersonCamera(bool value);

		void SetFacebookId(string facebookId);

		void SetFacebookName(string facebookName);

		void SetFancyGraphics(bool value);

		void SetFieldOfView(int value);

		void SetFullscreenAdsCallsCount(int value);

		void SetGamesStarted(int value);

		void SetGamesStartedAfterDeath(int count);

		void SetGameUpdated(bool gameUpdated);

		/// <summary>
		/// The base interface separately exposes a settable GDPRUserConsentAvailable property
		/// alongside this setter.
		/// </summary>
		void SetGDPRUserConsent(bool haveUserConsent);

		void SetHadEverRentedChunk(bool value);

		void SetHasEverChangedSkin(bool everChangedSkin);

		void SetHasSpecifiedGenderAge(bool hasSpecifiedGenderAge);

		void SetHideMovePad(bool value);

		void SetHighlightRentedChunks(int value);

		void SetHorizontalMovementMode(bool value);

		void SetInvertYAxis(bool value);

		/// <summary>
		/// Takes a list of strings, unlike SetDeferredPurchases, which takes a string-to-string
		/// dictionary.
		/// </summary>
		void SetIOSDeferredPurchases(List<string> value);

		void SetIsFirstApplicationStartToday(bool value);

		void SetIsFlying(bool value);

		void SetIsLeftHandedMode(bool value);

		void SetIsNotificationEnabled(bool value);

		void SetIsRated(bool value);

		void SetIsSplitControlMode(bool value);

		void SetLanguage(string value);

		void SetLastConnectionGameType(GameType gameType);

		void SetLastGameMode(pGameMode gameMode);

		void SetLastGameType(GameType gameType);

		void SetLastMapType(MapType mapType);

		void SetLastPlayedGameConfigurationMode(int value);

		void SetLastSessionType(SessionType sessionType);

		void SetLastShownTip(int value);

		void SetModeServerDictionary(Dictionary<int, int> dictionary);

		void SetMusicVolume(float value);

		/// <summary>
		/// Takes long ids, the same element type that MutedEnemyIds returns on the base interface.
		/// </summary>
		void SetMutedEnemyIds(List<long> value);

		void SetNickname(string value);

		void SetNotificationIds(List<int> value);

		void SetParentalControlConfirmationCode(int value);

		void SetParentalControlEmail(string value);

		void SetParentalControlPassword(string value);

		void SetPersistentDataPath(string path);

		/// <summary>
		/// Takes the indexed dictionary type that RatedRoomsIds returns, keyed by a long id with a
		/// boolean value.
		/// </summary>
		void SetRatedRoomsIds(IndexedDictionary<long, bool> value);

		void SetRateUsPeriod(int value);

		void SetRecentRoomIds(List<long> value);

		/// <summary>
		/// Maps an integer key to a couple of string and integer, the same type that
		/// ServerAddresses returns.
		/// </summary>
		void SetServerAddresses(Dictionary<int, Couple<string, int>> value);

		void SetShouldAskGenderAge(bool shouldAskGenderAndAge);

		void SetSkin(long value);

		void SetSoundVolume(float value);

		void SetSpawnZoneWarningAlwaysShow(bool value);

		void SetTexturePack(TexturePack texturePack);

		void SetThirdPersonCameraDistance(int value);

		void SetTutorialEnabled(bool value);

		void SetUniqueIdentifier(string id);

		void SetUserAuthEmail(string value);

		void SetUserAuthId(long value);

		void SetUserAuthKey(string value);
	}
}
