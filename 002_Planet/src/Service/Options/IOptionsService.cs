/*
 * Gives access to the client's settings store. Options exposes the current values through a getter
 * only, and each value is changed through its own Set method. The setters cover graphics,
 * controls, camera, audio, account credentials, purchase records, ad counters and parental
 * control. DeletePref removes a single stored value by string key. Besides OptionsSaved, four
 * change events are declared, so subscribers can react to those settings without polling Options.
 */
using Planet.Enums;
using System.Collections.Generic;
using Planet.Model.Options;
using Planet.Tools;
using UnityEngine;

namespace Planet.Service.Options {
	public interface IOptionsService {
		event System.Action ChangeEnableAutoHighlightMyChunks;
		event System.Action ChangeEnableFPS;
		event System.Action ChangeSkinSucceeded;
		event System.Action ChangeTimeAutoHideMyChunks;

		/// <summary>
		/// Raises the options save event.
		/// </summary>
		event System.Action OptionsSaved;

		IOptions Options {
			get;
		}
		/// <summary>
		/// Decrement and Increment share the autoReset flag; SetThirdPersonCameraDistance sets the
		/// same distance directly as an int.
		/// </summary>
		void DecrementThirdPersonCameraDistance(bool autoReset);
		void DeletePref(string key);
		void IncrementThirdPersonCameraDistance(bool autoReset);
		void LogOut();

		void Reset();

		/// <summary>
		/// Raises the save event.
		/// </summary>
		void Save();
		void SetApplicationIsStarted(bool value);
		void SetAverageFPSInterval(int value);
		void SetBannerAdsCallsCount(int value);
		void SetChangesRollbackWarningAlwaysShow(bool value);
		/// <summary>
		/// Takes the whole list of selected filter items, not a single toggle.
		/// </summary>
		void SetChatFilterSelection(List<string> selectedItems);
		void SetChatMessageColor(string value);
		void SetChunkletLookRadius(int value);
		void SetCoins(long value);
		/// <summary>
		/// Takes a string-to-string map, while SetIOSDeferredPurchases below takes a plain list of
		/// strings.
		/// </summary>
		void SetDeferredPurchases(Dictionary<string, string> value);
		void SetDisableNight(bool value);
		void SetEnableAutoHighlightMyChunks(bool value);
		void SetEnableChat(bool value);
		void SetEnableClouds(bool value);
		void SetEnableFPS(bool value);
		void SetEnableThirdPersonCamera(bool value);
		/// <summary>
		/// Keyed by player id, so each enemy is muted or unmuted separately.
		/// </summary>
		void SetEnemyMuted(long playerId, bool isMuted);
		void SetFacebookId(string facebookId);
		void SetFacebookName(string facebookName);
		void SetFancyGraphics(bool value);
		void SetFieldOfView(int value);
		void SetFullscreenAdsCallsCount(int value);
		void SetGamesStarted(int value);

		/// <summary>
		/// Sets the games started after death.
		/// </summary>
		/// <param name="count">Count.</param>
		void SetGamesStartedAfterDeath(int count);

		/// <summary>
		/// Sets the GDPR consent for personalized ads.
		/// </summary>
		/// <param name="haveUserConsent"></param>
		void SetGDPRConsent(bool haveUserConsent);
		void SetHadEverRentedChunk(bool value);
		void SetHasEverChangedSkin(bool value);
		void SetHasSpecifiedGenderAge(bool value);
		void SetHideMovePad(bool value);
		void SetHighlightRentedChunks(int value);
		void SetHorizontalMovementMode(bool value);
		void SetInvertYAxis(bool value);
		void SetIOSDeferredPurchases(List<string> value);
		void SetIsFlying(bool value);
		void SetIsLeftHandedMode(bool value);
		void SetIsNotificationEnabled(bool value);
		void SetIsRated(bool value);
		void SetIsSplitControlMode(bool value);
		void SetLanguage(string value);
		void SetLastConnectionGameType(GameType gameType);
		void SetLastGameMode(protocol.pGameMode gameMode);
		void SetLastGameType(GameType gameType);
		void SetLastMapType(MapType mapType);
		void SetLastPlayedGameConfigurationMode(int value);
		void SetLastSessionType(SessionType sessionType);
		void SetLastShownTip(int value);
		void SetMusicVolume(float value);
		void SetNickname(string value);
		void SetNotificationIds(List<int> value);
		void SetParentalControlConfirmationCode(int value);
		void SetParentalControlEmail(string value);
		void SetParentalControlPassword(string value);
		/// <summary>
		/// Rated room ids map to a bool in an IndexedDictionary, while recent room ids below are a
		/// plain list.
		/// </summary>
		void SetRatedRoomsIds(IndexedDictionary<long, bool> value);
		void SetRateUsPeriod(int value);
		void SetRecentRoomIds(List<long> value);
		/// <summary>
		/// Maps each int key to a Couple of a string and an int.
		/// </summary>
		void SetServerAddresses(Dictionary<int, Couple<string, int>> value);
		void SetShouldAskGenderAge(bool shouldAskGenderAndAge);
		void SetSkin(long skin);
		void SetSoundVolume(float value);
		void SetSpawnZoneWarningAlwaysShow(bool value);
		/// <summary>
		/// Takes a TexturePack value rather than a name or an index.
		/// </summary>
		void SetTexturePack(TexturePack texturePack);
		void SetThirdPersonCameraDistance(int value);
		void SetTutorialEnabled(bool value);
		void SetUniqueIdentifier(string value);
		void SetUserAuthEmail(string value);
		void SetUserAuthId(long value);
		/// <summary>
		/// Credentials are set piecewise: auth id, auth key and email each have their own setter,
		/// as does the unique identifier.
		/// </summary>
		void SetUserAuthKey(string value);
	}
}
