/*
 * Keeps an in-memory options object and Unity PlayerPrefs in step. The constructor runs
 * Initialize, which reads each stored key into the options object, falls back to defaults (some
 * chosen by device power), and writes back a few values such as the language and a generated
 * identifier. Each public setter updates the options object first and then writes the matching
 * key, sometimes after clamping or trimming the value, and a few also raise change events. Disk
 * flushing goes through Save, which raises OptionsSaved only when the notification setting changed
 * since the last save. Reset and DeletePref remove keys and then run Initialize again to reload
 * defaults.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Reflection;
using Planet.Enums;
using Planet.Model.Options;
using Planet.Tools;
using Planet.Tools.Extensions;
using Planet.Enums.View;
using protocol;
using UnityEngine;

namespace Planet.Service.Options
{
	public class OptionsService : IOptionsService
	{
		public event Action ChangeEnableAutoHighlightMyChunks;
		public event Action ChangeEnableFPS;
		public event Action ChangeSkinSucceeded;
		public event Action ChangeTimeAutoHideMyChunks;
		public event Action OptionsSaved;

		/// <summary>
		/// Rate-us period applied by ResetNeededOptionsIfGameUpdated when an older stored build
		/// number is found.
		/// </summary>
		private const int FirstTimeRateUsPeriod = 5;
		/// <summary>
		/// Upper bound for the games-started-after-death counter, and also its default when no key
		/// is stored.
		/// </summary>
		public const int GamesWithoutDeathForShowRateUs = 2;
		/// <summary>
		/// Cap applied by SetRatedRoomsIds and SetRecentRoomIds before they persist their
		/// collections.
		/// </summary>
		private const int MaxSavedRoomsIdsCount = 30;
		/// <summary>
		/// Default rate-us period read by Initialize when the RateUsPeriod key is absent.
		/// </summary>
		public const int NextTimeRateUsPeriod = 10;

		private readonly IEditableOptions _options;

		/// <summary>
		/// Set by SetIsNotificationEnabled and cleared by Save, so OptionsSaved fires once per save
		/// that follows a notification change.
		/// </summary>
		private bool _notificationSettingChanged;

		/// <summary>
		/// Initialize runs here, so the options object is fully loaded before any caller can read
		/// Options.
		/// </summary>
		public OptionsService(IEditableOptions options)
		{
			_options = options;
			Initialize();
		}
		
		public IOptions Options
		{
			get { return _options; }
		}

		/// <summary>
		/// Steps the camera distance down within 1..3. Trace: enabled at 3 gives 2, then 1. Enabled
		/// at 1 switches the camera off and sets distance 3. Disabled with autoReset false does
		/// nothing. Disabled with autoReset true switches it on at distance 3, so repeated calls
		/// cycle 3, 2, 1, off.
		/// </summary>
		public void DecrementThirdPersonCameraDistance(bool autoReset)
		{
			if (Options.EnableThirdPersonCamera && Options.ThirdPersonCameraDistance > 1)
			{
				SetThirdPersonCameraDistance(Options.ThirdPersonCameraDistance - 1);
				return;
			}

			// Reached when the distance can't go lower or the camera is off. Without autoReset,
			// only an enabled camera is toggled (switched off).
			if (autoReset || Options.EnableThirdPersonCamera)
			{
				SetEnableThirdPersonCamera(!Options.EnableThirdPersonCamera);
				SetThirdPersonCameraDistance(3);
			}
		}

		/// <summary>
		/// Initialize runs after the delete so the in-memory value falls back to its default
		/// instead of keeping the removed one.
		/// </summary>
		public void DeletePref(string key)
		{
			PlayerPrefs.DeleteKey(key);
			Initialize();
		}

		/// <summary>
		/// Mirror of the decrement. Enabled below 3 steps up. Otherwise a disabled camera is
		/// switched on at distance 1, and an enabled one at 3 is switched off only when autoReset
		/// is true, so repeated calls cycle off, 1, 2, 3.
		/// </summary>
		public void IncrementThirdPersonCameraDistance(bool autoReset)
		{
			if (Options.EnableThirdPersonCamera && Options.ThirdPersonCameraDistance < 3)
			{
				SetThirdPersonCameraDistance(Options.ThirdPersonCameraDistance + 1);
				return;
			}

			if (autoReset || !Options.EnableThirdPersonCamera)
			{
				SetEnableThirdPersonCamera(!Options.EnableThirdPersonCamera);
				SetThirdPersonCameraDistance(1);
			}
		}

		public void LogOut()
		{
			// Uses the private overload, so the skin goes back to 0 without raising
			// ChangeSkinSucceeded.
			SetSkin(0, false);
		}

		/// <summary>
		/// Clears every key named by a constant in Constants.Prefs and by each OptionsItemType
		/// name, then writes back values that should survive. The in-memory options still hold the
		/// pre-reset values at this point, so the Set calls below copy them back to PlayerPrefs.
		/// Initialize must come last: run earlier, it would replace those values with defaults
		/// before they were rewritten.
		/// </summary>
		public void Reset()
		{
			foreach (var f in typeof (Constants.Prefs).GetFields())
			{
				PlayerPrefs.DeleteKey(f.GetRawConstantValue().ToString());
			}
			foreach (OptionsItemType value in Enum.GetValues(typeof (OptionsItemType)))
			{
				PlayerPrefs.DeleteKey(value.ToString());
			}

			SetNickname(Options.Nickname);
			SetSkin(Options.Skin, true);

			// Parental control settings, including the chat switch, are kept only when a password
			// is set; otherwise they stay deleted and reload as defaults.
			if (!string.IsNullOrEmpty(Options.ParentalControlPassword))
			{
				SetParentalControlPassword(Options.ParentalControlPassword);
				SetParentalControlConfirmationCode(Options.ParentalControlConfirmationCode);
				SetParentalControlEmail(Options.ParentalControlEmail);
				SetEnableChat(Options.EnableChat);
			}

			SetUniqueIdentifier(Options.UniqueIdentifier);
			SetUserAuthId(Options.UserAuthId);
			SetUserAuthKey(Options.UserAuthKey);
			SetUserAuthEmail(Options.UserAuthEmail);
			SetServerAddresses(Options.ServerAddresses);
			SetApplicationIsStarted(Options.ApplicationIsStarted);
			SetBannerAdsCallsCount(Options.BannerAdsCallsCount);
			SetFacebookId(Options.FacebookId);
			SetFacebookName(Options.FacebookName);
			SetFullscreenAdsCallsCount(Options.FullscreenAdsCallsCount);
			SetGamesStarted(Options.GamesStarted);
			SetGamesStartedAfterDeath(Options.GamesStartedAfterDeath);
			SetHadEverRentedChunk(Options.HadEverRentedChunk);
			SetIsRated(Options.IsRated);
			SetLastGameType(Options.LastGameType);
			SetLastConnectionGameType(Options.LastConnectionGameType);
			SetLastMapType(Options.LastMapType);
			SetLastPlayedGameConfigurationMode(Options.LastPlayedGameConfigurationMode);
			SetLastSessionType(Options.LastSessionType);
			SetNotificationIds(Options.NotificationIds);
			SetRatedRoomsIds(Options.RatedRoomsIds);
			SetRecentRoomIds(Options.RecentRoomIds);
			SetDeferredPurchases(Options.DeferredPurchases);
			SetIOSDeferredPurchases(Options.IOSDeferredPurchases);

			Initialize();
		}

		/// <summary>
		/// Flushes PlayerPrefs to disk on every call. The event is raised only when a notification
		/// setting change is pending, and the flag is cleared first.
		/// </summary>
		public void Save()
		{
			PlayerPrefs.Save();

			if (!_notificationSettingChanged)
			{
				return;
			}
			_notificationSettingChanged = false;

			OnOptionsSaved();
		}

		public void SetApplicationIsStarted(bool value)
		{
			_options.SetApplicationIsStarted(value);
			PlayerPrefs.SetInt("ApplicationIsStarted", value ? 1 : 0);
		}

		public void SetAverageFPSInterval(int value)
		{
			_options.SetAverageFPSInterval(value);
			PlayerPrefs.SetInt("EnableAverageFPS", value);
		}

		public void SetBannerAdsCallsCount(int value)
		{
			_options.SetBannerAdsCallsCount(value);
			PlayerPrefs.SetInt("BannerAdsCallsCount", value);
		}

		public void SetChangesRollbackWarningAlwaysShow(bool value)
		{
			_options.SetChangesRollbackWarningAlwaysShow(value);
			PlayerPrefs.SetInt("ChangesRollbackWarningAlwaysShow", value ? 1 : 0);
		}

		/// <summary>
		/// Stored joined with ';' and read back in Initialize by splitting on ';' with empty
		/// entries dropped. An empty list is stored as an empty string.
		/// </summary>
		public void SetChatFilterSelection(List<string> selectedItems)
		{
			_options.SetChatFilterSelection(selectedItems);
			PlayerPrefs.SetString("ChatFilterSelection", string.Join(";", selectedItems.ToArray()));
		}

		public void SetChatMessageColor(string value)
		{
			_options.SetChatMessageColor(value);
			// Writes the value read back from the options object rather than the argument, so any
			// change made by the options setter is what gets persisted.
			PlayerPrefs.SetString("ChatMessageColor", _options.ChatMessageColor);
		}

		public void SetChunkletLookRadius(int value)
		{
			// Clamped to [2, MaxChunkletRadius]. With MaxChunkletRadius 8, a request of 10 stores
			// 8 and a request of 1 stores 2.
			_options.SetChunkletLookRadius(Mathf.Clamp(value, 2, _options.MaxChunkletRadius));
			PlayerPrefs.SetInt("ChunkLoadRadius", _options.ChunkletLookRadius);
		}

		public void SetCoins(long value)
		{
			_options.SetCoins(value);
			// Stored as a float and cast back to long by Initialize.
			PlayerPrefs.SetFloat("Coins", value);
		}

		/// <summary>
		/// Serialised as key|value pairs joined by ';'. For {a:1, b:2} the builder holds "a|1;b|2;"
		/// and the trailing ';' is removed, giving "a|1;b|2". An empty dictionary yields an empty
		/// string, which is why the removal is guarded by Count.
		/// </summary>
		public void SetDeferredPurchases(Dictionary<string, string> value)
		{
			_options.SetDeferredPurchases(value);

			var sb = new StringBuilder();
			foreach (var pair in value)
			{
				sb.Append(pair.Key);
				sb.Append("|");
				sb.Append(pair.Value);
				sb.Append(";");
			}
			if (value.Count > 0)
			{
				//Remove trailing semicolon
				sb.Remove(sb.Length - 1, 1);
			}
			PlayerPrefs.SetString("DeferredPurchases", sb.ToString());
		}

		public void SetDisableNight(bool value)
		{
			_options.SetDisableNight(value);
			PlayerPrefs.SetInt("DisableNight", value ? 1 : 0);
		}

		public void SetEnableAutoHighlightMyChunks(bool value)
		{
			_options.SetEnableAutoHighlightMyChunks(value);
			// The event fires before the key is written, so handlers see the new in-memory value
			// while the stored one is still the old value.
			OnChangeEnableAutoHighlightMyChunks();
			PlayerPrefs.SetInt("EnableAutoHighlightMyChunks", _options.EnableAutoHighlightMyChunks ? 1 : 0);
		}

		public void SetEnableChat(bool value)
		{
			_options.SetEnableChat(value);
			PlayerPrefs.SetInt("EnableChat", value ? 1 : 0);
		}

		public void SetEnableClouds(bool value)
		{
			_options.SetEnableClouds(value);
			PlayerPrefs.SetInt("EnableSkies", value ? 1 : 0);
		}

		public void SetEnableFPS(bool value)
		{
			_options.SetEnableFPS(value);
			OnChangeEnableFPS();
			PlayerPrefs.SetInt("EnableFPS", value ? 1 : 0);
		}

		public void SetEnableThirdPersonCamera(bool value)
		{
			_options.SetEnableThirdPersonCamera(value);
			PlayerPrefs.SetInt("EnableThirdPersonCamera", _options.EnableThirdPersonCamera ? 1 : 0);
		}

		/// <summary>
		/// Adds the id only when absent and removes it only when present, so the list gets no
		/// duplicate from this method. No setter on _options is called; the list obtained from
		/// Options is edited and then saved hyphen-separated.
		/// </summary>
		public void SetEnemyMuted(long playerId, bool isMuted)
		{
			var mutedIds = Options.MutedEnemyIds;
			if (isMuted)
			{
				if (!mutedIds.Contains(playerId))
				{
					mutedIds.Add(playerId);
				}
			}
			else
			{
				if (mutedIds.Contains(playerId))
				{
					mutedIds.Remove(playerId);
				}
			}
			PlayerPrefs.SetString("MutedEnemyIds", mutedIds.ToHyphenSeparatedString());
		}

		public void SetFacebookId(string facebookId)
		{
			_options.SetFacebookId(facebookId);
			PlayerPrefs.SetString("FacebookIdKey", facebookId);
		}

		public void SetFacebookName(string facebookName)
		{
			_options.SetFacebookName(facebookName);
			PlayerPrefs.SetString("FacebookNameKey", facebookName);
		}

		public void SetFancyGraphics(bool value)
		{
			_options.SetFancyGraphics(value);
			PlayerPrefs.SetInt("FancyGraphics", value ? 1 : 0);
			// Fancy graphics and the shadow projector share the same value whenever fancy graphics
			// is changed here.
			SetEnableShadowProjector(value);
		}

		public void SetFieldOfView(int value)
		{
			// Clamped to 30..110, so 120 is stored as 110 and the stored key holds the clamped
			// value.
			_options.SetFieldOfView(Mathf.Clamp(value, 30, 110));
			PlayerPrefs.SetInt("FieldOfView", _options.FieldOfView);
		}

		public void SetFullscreenAdsCallsCount(int value)
		{
			_options.SetFullscreenAdsCallsCount(value);
			PlayerPrefs.SetInt("FullscreenAdsCallsCount", value);
		}

		public void SetGamesStarted(int value)
		{
			_options.SetGamesStarted(value);
			PlayerPrefs.SetInt("GamesStarted", value);
		}

		public void SetGamesStartedAfterDeath(int count)
		{
			// Clamped to 0..GamesWithoutDeathForShowRateUs. A count of 5 becomes 2, and a negative
			// count becomes 0.
			count = Mathf.Clamp(count, 0, GamesWithoutDeathForShowRateUs);
			_options.SetGamesStartedAfterDeath(count);
			PlayerPrefs.SetInt("GamesStartedAfterDeath", count);
		}

		public void SetGDPRConsent(bool haveUserConsent)
		{
			_options.SetGDPRUserConsent(haveUserConsent);
			PlayerPrefs.SetInt("GDPRConsent", haveUserConsent ? 1 : 0);
		}

		public void SetHadEverRentedChunk(bool value)
		{
			_options.SetHadEverRentedChunk(value);
			PlayerPrefs.SetInt("HadEverRentedChunk", value ? 1 : 0);
		}

		public void SetHasEverChangedSkin(bool value)
		{
			_options.SetHasEverChangedSkin(value);
			PlayerPrefs.SetInt("HasEverChangedSkin", value ? 1 : 0);
		}

		public void SetHasSpecifiedGenderAge(bool value)
		{
			_options.SetHasSpecifiedGenderAge(value);
			PlayerPrefs.SetInt("HasSpecifiedGenderAge", value ? 1 : 0);
		}

		public void SetHideMovePad(bool value)
		{
			_options.SetHideMovePad(value);
			PlayerPrefs.SetInt("HideMovePad", value ? 1 : 0);
		}

		public void SetHighlightRentedChunks(int value)
		{
			_options.SetHighlightRentedChunks(value);
			// Raises ChangeTimeAutoHideMyChunks before the key is written under the name
			// AutoHideMyChunks.
			OnChangeTimeAutoHideMyChunks();
			PlayerPrefs.SetInt("AutoHideMyChunks", value);
		}

		public void SetHorizontalMovementMode(bool value)
		{
			_options.SetHorizontalMovementMode(value);
			PlayerPrefs.SetInt("HorizontalMovementMode", _options.HorizontalMovementMode ? 1 : 0);
		}

		public void SetInvertYAxis(bool value)
		{
			_options.SetInvertYAxis(value);
			PlayerPrefs.SetInt("InvertYAxis", value ? 1 : 0);
		}

		public void SetIOSDeferredPurchases(List<string> value)
		{
			_options.SetIOSDeferredPurchases(value);
			PlayerPrefs.SetString("IOSDeferredPurchases", string.Join(";", value.ToArray()));
		}

		public void SetIsFlying(bool value)
		{
			_options.SetIsFlying(value);
			PlayerPrefs.SetInt("IsFlying", value ? 1 : 0);
		}

		public void SetIsLeftHandedMode(bool value)
		{
			_options.SetIsLeftHandedMode(value);
			PlayerPrefs.SetInt("LeftHandedMode", value ? 1 : 0);
		}

		public void SetIsNotificationEnabled(bool value)
		{
			_options.SetIsNotificationEnabled(value);
			PlayerPrefs.SetInt("NotificationEnabled", value ? 1 : 0);
			// Marks the change for Save, which then raises OptionsSaved.
			_notificationSettingChanged = true;
		}

		public void SetIsRated(bool value)
		{
			_options.SetIsRated(value);
			PlayerPrefs.SetInt("Rated", value ? 1 : 0);
		}

		public void SetIsSplitControlMode(bool value)
		{
			_options.SetIsSplitControlMode(value);
			PlayerPrefs.SetInt("SplitControlsMode", value ? 1 : 0);
		}

		public void SetLanguage(string value)
		{
			_options.SetLanguage(value);
			PlayerPrefs.SetString("Language", _options.CurrentLanguage);
		}

		public void SetLastConnectionGameType(GameType gameType)
		{
			_options.SetLastConnectionGameType(gameType);
			PlayerPrefs.SetString("LastConnectionGameType", _options.LastConnectionGameType.ToString());
		}

		public void SetLastGameMode(pGameMode gameMode)
		{
			_options.SetLastGameMode(gameMode);
			PlayerPrefs.SetString("LastGameMode", _options.LastGameMode.ToString());
		}

		public void SetLastGameType(GameType gameType)
		{
			_options.SetLastGameType(gameType);
			PlayerPrefs.SetString("LastGameType", _options.LastGameType.ToString());
		}

		public void SetLastMapType(MapType mapType)
		{
			_options.SetLastMapType(mapType);
			PlayerPrefs.SetInt("LastMapType", (int) mapType);
		}

		public void SetLastPlayedGameConfigurationMode(int value)
		{
			_options.SetLastPlayedGameConfigurationMode(value);
			PlayerPrefs.SetInt("LastPlayedGameConfigurationMode", value);
		}

		public void SetLastSessionType(SessionType sessionType)
		{
			_options.SetLastSessionType(sessionType);
			PlayerPrefs.SetInt("LastSessionType", (int) sessionType);
		}

		public void SetLastShownTip(int value)
		{
			_options.SetLastShownTip(value);
			PlayerPrefs.SetInt("LastShownTip", value);
		}

		public void SetMusicVolume(float value)
		{
			_options.SetMusicVolume(Mathf.Clamp01(value));
			PlayerPrefs.SetFloat("MusicValue", value);
		}

		public void SetNickname(string value)
		{
			_options.SetNickname(value);
			PlayerPrefs.SetString("PlayerName", value);
		}

		public void SetNotificationIds(List<int> value)
		{
			_options.SetNotificationIds(value);
			PlayerPrefs.SetString("NotificationIds", value.ToHyphenSeparatedString());
		}

		public void SetParentalControlConfirmationCode(int value)
		{
			_options.SetParentalControlConfirmationCode(value);
			PlayerPrefs.SetInt("ParentalControlConfirmationCode", value);
		}

		public void SetParentalControlEmail(string value)
		{
			_options.SetParentalControlEmail(value);
			PlayerPrefs.SetString("ParentalControlEmail", value);
		}

		public void SetParentalControlPassword(string value)
		{
			_options.SetParentalControlPassword(value);
			PlayerPrefs.SetString("ParentalControlPassword", value);
		}

		/// <summary>
		/// Trims the caller's dictionary in place from its first key until at most 30 entries
		/// remain. With 32 entries, the first two keys are removed.
		/// </summary>
		public void SetRatedRoomsIds(IndexedDictionary<long, bool> value)
		{
			while (value.Count > MaxSavedRoomsIdsCount)
			{
				value.Remove(value.Keys.First());
			}
			_options.SetRatedRoomsIds(value);
			PlayerPrefs.SetString("RatedRoomIds", value.ToSemicolonSeparatedString());
		}

		public void SetRateUsPeriod(int value)
		{
			_options.SetRateUsPeriod(value);
			PlayerPrefs.SetInt("RateUsPeriod", value);
		}

		/// <summary>
		/// Trims the caller's list in place from the end. With 33 ids, the last three are dropped.
		/// The key name spelled RecentRomsIds must match the one Initialize reads.
		/// </summary>
		public void SetRecentRoomIds(List<long> value)
		{
			while (value.Count > MaxSavedRoomsIdsCount)
			{
				value.RemoveAt(value.Count - 1);
			}
			_options.SetRecentRoomIds(value);
			PlayerPrefs.SetString("RecentRomsIds", value.ToHyphenSeparatedString());
		}

		public void SetServerAddresses(Dictionary<int, Couple<string, int>> value)
		{
			string serverAddressesAsString = value.ToSemicolonSeparatedString();
			// The message is built inside a lambda and is null when there is nothing to report, so
			// no text is formatted for an empty address list.
			SLogger.Log(SLogger.LogComponents.GameConfiguration,
				() => string.IsNullOrEmpty(serverAddressesAsString)
					? null
					: string.Format("Saving server addresses: {0}", serverAddressesAsString));
			_options.SetServerAddresses(value);
			PlayerPrefs.SetString("ServerAddresses", serverAddressesAsString);
		}

		/// <summary>
		/// Only changes the in-memory value. No key is written, so the setting does not survive a
		/// restart.
		/// </summary>
		public void SetShouldAskGenderAge(bool shouldAskGenderAndAge)
		{
			_options.SetShouldAskGenderAge(shouldAskGenderAndAge);
		}

		/// <summary>
		/// Raises ChangeSkinSucceeded only when the skin actually changed, because the private
		/// overload returns false for an equal value.
		/// </summary>
		public void SetSkin(long skin)
		{
			if (SetSkin(skin, false))
			{
				OnChangeSkinSucceeded();
			}
		}

		public void SetSoundVolume(float value)
		{
			_options.SetSoundVolume(Mathf.Clamp01(value));
			PlayerPrefs.SetFloat("SoundValue", value);
		}

		public void SetSpawnZoneWarningAlwaysShow(bool value)
		{
			_options.SetSpawnZoneWarningAlwaysShow(value);
			PlayerPrefs.SetInt("SpawnZoneWarningAlwaysShow", _options.SpawnZoneWarningAlwaysShow ? 1 : 0);
		}

		public void SetTexturePack(TexturePack texturePack)
		{
			_options.SetTexturePack(texturePack);
			PlayerPrefs.SetInt("TexturePack", (int) texturePack);
		}

		public void SetThirdPersonCameraDistance(int value)
		{
			_options.SetThirdPersonCameraDistance(value);
			PlayerPrefs.SetInt("ThirdPersonCameraDistance", value);
		}

		public void SetTutorialEnabled(bool value)
		{
			_options.SetTutorialEnabled(value);
			PlayerPrefs.SetInt("TutorialEnabled", Options.TutorialEnabled ? 1 : 0);
		}

		public void SetUniqueIdentifier(string value)
		{
			_options.SetUniqueIdentifier(value);
			PlayerPrefs.SetString("UniqueIdentifier", value);
		}

		public void SetUserAuthEmail(string value)
		{
			_options.SetUserAuthEmail(value);
			PlayerPrefs.SetString(OptionsItemType.UserAuthEmail.ToString(), value);
		}

		public void SetUserAuthId(long value)
		{
			_options.SetUserAuthId(value);
			// Stored as an invariant-culture string, and Initialize parses it back with long.Parse
			// using "-1" when the key is absent.
			PlayerPrefs.SetString("AkkaServerAuthId", value.ToString(CultureInfo.InvariantCulture));
		}

		public void SetUserAuthKey(string value)
		{
			_options.SetUserAuthKey(value);
			PlayerPrefs.SetString("AkkaServerAuthKey", value);
		}

        public void SetCreativeSpawnZoneWarningAlwaysShow(bool value)
        {
            _options.SetCreativeSpawnZoneWarningAlwaysShow(value);
            PlayerPrefs.SetInt("CreativeSpawnZoneWarningAlwaysShow", value ? 1 : 0);
        }

        /// <summary>
        /// Appends eight lowercase hex characters to the device identifier. Each of the four random
        /// bytes comes from Range(0, 255), whose integer upper bound is exclusive, so each byte is
        /// 0..254 and formats as two digits. For example, bytes 10, 31, 0, 200 give the suffix
        /// "0a1f00c8".
        /// </summary>
        private static string GenerateUniqueIdentifier()
		{
			string idendifierPostfix = string.Empty;
			byte[] mass = new byte[4];

			for (int i = 0; i < 4; i++)
			{
				mass[i] = (byte) UnityEngine.Random.Range(0, 255);
				idendifierPostfix += mass[i].ToString("x2");
			}
			return SystemInfo.deviceUniqueIdentifier + idendifierPostfix;
		}

		/// <summary>
		/// Loads every option from PlayerPrefs with a default for a missing key. Most values go
		/// straight to _options. A few calls go through this class's setters and so also write
		/// keys: left-handed mode forced off, the parental confirmation code, and the build-version
		/// reset. Reset and DeletePref call this again to reload.
		/// </summary>
		private void Initialize()
		{
			_options.SetGDPRUserConsent(PlayerPrefs.GetInt("GDPRConsent", 0) == 1);
			// Runs on each Initialize, and the helper records today's date, so a second call on
			// the same day reports false.
			_options.SetIsFirstApplicationStartToday(IsFirstGameStartToday());
			_options.SetHorizontalMovementMode(PlayerPrefs.GetInt("HorizontalMovementMode", 1) == 1);
			_options.SetMusicVolume(PlayerPrefs.GetFloat("MusicValue", 0.8f));
			_options.SetSoundVolume(Mathf.Clamp(PlayerPrefs.GetFloat("SoundValue", 0.3f), 0f, 1f));

			var nickname = PlayerPrefs.GetString("PlayerName");
			// With no stored name, a fresh "Player" plus tick-count name is used in memory only.
			// It is not written back here, so the next start generates a different one.
			_options.SetNickname(string.IsNullOrEmpty(nickname) ? "Player" + DateTime.Now.Ticks : nickname);
			_options.SetSkin(PlayerPrefs.GetInt("Skin"));

			_options.SetInvertYAxis(PlayerPrefs.GetInt("InvertYAxis") == 1);
			SetIsLeftHandedMode(false);
			_options.SetIsSplitControlMode(PlayerPrefs.GetInt("SplitControlsMode") == 1);
			_options.SetIsNotificationEnabled(PlayerPrefs.GetInt("NotificationEnabled", 1) == 1);
			_options.SetIsRated(PlayerPrefs.GetInt("Rated") == 1);

			_options.SetApplicationIsStarted(PlayerPrefs.GetInt("ApplicationIsStarted", 0) == 1);
			_options.SetHadEverRentedChunk(PlayerPrefs.GetInt("HadEverRentedChunk", 0) == 1);
			_options.SetHasEverChangedSkin(PlayerPrefs.GetInt("HasEverChangedSkin", 0) == 1);
			_options.SetHasSpecifiedGenderAge(PlayerPrefs.GetInt("HasSpecifiedGenderAge", 0) == 1);
			_options.SetRateUsPeriod(PlayerPrefs.GetInt("RateUsPeriod", NextTimeRateUsPeriod));
			_options.SetGamesStarted(PlayerPrefs.GetInt("GamesStarted", 0));
			_options.SetGamesStartedAfterDeath(PlayerPrefs.GetInt("GamesStartedAfterDeath", GamesWithoutDeathForShowRateUs));
			_options.SetBannerAdsCallsCount(PlayerPrefs.GetInt("BannerAdsCallsCount", 0));
			_options.SetFullscreenAdsCallsCount(PlayerPrefs.GetInt("FullscreenAdsCallsCount", 0));
			_options.SetIsFlying(PlayerPrefs.GetInt("IsFlying", 0) == 1);
			_options.SetLastShownTip(PlayerPrefs.GetInt("LastShownTip", -1));

			var serverAdressDict = PlayerPrefs.GetString("ServerAddresses");
			if (!string.IsNullOrEmpty(serverAdressDict))
			{
				_options.SetServerAddresses(serverAdressDict.FromSemicolonSeparatedStringToCoupleDictionary());
			}

			_options.SetTutorialEnabled(PlayerPrefs.GetInt("TutorialEnabled", 1) == 1);

			// An unreadable stored name falls back to Survival through EnumTryParse. The next call
			// uses Enum.Parse ignoring case, which throws on an unknown name instead of falling
			// back.
			var lastGameType = PlayerPrefs.GetString("LastGameType", GameType.Survival.ToString());
			var gameType = lastGameType.EnumTryParse(GameType.Survival);
			_options.SetLastGameType(gameType);
			_options.SetLastConnectionGameType(
				(GameType) Enum.Parse(typeof (GameType), PlayerPrefs.GetString("LastConnectionGameType", GameType.Survival.ToString()), true));

			// The default when the key is missing is CREATIVE, but the fallback for a stored name
			// that fails to parse is SURVIVAL.
			var lastGameMode = PlayerPrefs.GetString("LastGameMode", pGameMode.CREATIVE.ToString());
			var gameMode = lastGameMode.EnumTryParse(pGameMode.SURVIVAL);
			_options.SetLastGameMode(gameMode);

			_options.SetLastMapType((MapType) PlayerPrefs.GetInt("LastMapType"));
			_options.SetLastPlayedGameConfigurationMode(PlayerPrefs.GetInt("LastPlayedGameConfigurationMode", int.MinValue));
			_options.SetHideMovePad(PlayerPrefs.GetInt("HideMovePad") == 1);

			_options.SetChatMessageColor(PlayerPrefs.GetString("ChatMessageColor", "1;1;1"));
			_options.SetHighlightRentedChunks(PlayerPrefs.GetInt("AutoHideMyChunks", 10));
			_options.SetThirdPersonCameraDistance(PlayerPrefs.GetInt("ThirdPersonCameraDistance", 1));

			// Clouds, fancy graphics and the shadow projector default to on only for powerful
			// devices; stored choices override this.
			int onIfPowerfulDevice = DeviceInfo.IsPowerfulDevice ? 1 : 0;
			_options.SetEnableClouds(PlayerPrefs.GetInt("EnableSkies", onIfPowerfulDevice) == 1);
			_options.SetFancyGraphics(PlayerPrefs.GetInt("FancyGraphics", onIfPowerfulDevice) == 1);
			_options.SetEnableShadowProjector(PlayerPrefs.GetInt(OptionsItemType.EnableShadowProjector.ToString(), onIfPowerfulDevice) == 1);

			_options.SetCreativeSpawnZoneWarningAlwaysShow(PlayerPrefs.GetInt("CreativeSpawnZoneWarningAlwaysShow", 1) == 1);
			_options.SetEnableAutoHighlightMyChunks(PlayerPrefs.GetInt("EnableAutoHighlightMyChunks", 1) == 1);
			_options.SetEnableThirdPersonCamera(PlayerPrefs.GetInt("EnableThirdPersonCamera", 0) == 1);
			_options.SetSpawnZoneWarningAlwaysShow(PlayerPrefs.GetInt("SpawnZoneWarningAlwaysShow", 1) == 1);
			_options.SetChangesRollbackWarningAlwaysShow(PlayerPrefs.GetInt("ChangesRollbackWarningAlwaysShow", 1) == 1);
			_options.SetFieldOfView(PlayerPrefs.GetInt("FieldOfView", 60));
			_options.SetDisableNight(PlayerPrefs.GetInt("DisableNight", 0) == 1);
			_options.SetTexturePack((TexturePack) PlayerPrefs.GetInt("TexturePack", Constants.IsYouCraftBuild ? 1 : 0));
			_options.SetNotificationIds(PlayerPrefs.GetString("NotificationIds").FromHyphenSeparatedStringToList<int>());
			_options.SetMutedEnemyIds(PlayerPrefs.GetString("MutedEnemyIds").FromHyphenSeparatedStringToList<long>());
			_options.SetPersistentDataPath(Application.persistentDataPath);
			_options.SetRatedRoomsIds(PlayerPrefs.GetString("RatedRoomIds").FromSemicolonSeparatedStringToDictionary<IndexedDictionary<long, bool>, long, bool>());
			_options.SetRecentRoomIds(PlayerPrefs.GetString("RecentRomsIds").FromHyphenSeparatedStringToList<long>());

            var chatChannelSelection = PlayerPrefs.GetString("ChatFilterSelection");
			var selectedChannelFilter = string.IsNullOrEmpty(chatChannelSelection) ? new List<string>() : chatChannelSelection.Split(new[] {";"}, StringSplitOptions.RemoveEmptyEntries).ToList();
			_options.SetChatFilterSelection(selectedChannelFilter);

			// Without a stored language, the system language's country code is used, and the
			// result is written back so later starts read it directly.
			var languageId = PlayerPrefs.GetString("Language");
			if (string.IsNullOrEmpty(languageId)) 
			{
				languageId = LanguageWrapper.GetApplicationSystemLanguage().ToCountryCode().First;
			}
			_options.SetLanguage(languageId);
			PlayerPrefs.SetString("Language", _options.CurrentLanguage);

			_options.SetUserAuthId(long.Parse(PlayerPrefs.GetString("AkkaServerAuthId", "-1")));
			_options.SetUserAuthKey(PlayerPrefs.GetString("AkkaServerAuthKey"));
			_options.SetFacebookId(PlayerPrefs.GetString("FacebookIdKey"));
			_options.SetUserAuthEmail(PlayerPrefs.GetString(OptionsItemType.UserAuthEmail.ToString()));

			// Default radius by device tier. The higher tier gives min(MaxChunkletRadius, 6),
			// other powerful devices give 4, and the rest give 2. This value is passed without the
			// 2..Max clamp that SetChunkletLookRadius applies.
			int chunkLoadRationByDeviceCapabilities = DeviceInfo.IsPowerfulDevice2Tier ? Mathf.Min(Options.MaxChunkletRadius, 6)
														: DeviceInfo.IsPowerfulDevice ? 4
															: 2;
			_options.SetChunkletLookRadius(PlayerPrefs.GetInt("ChunkLoadRadius", chunkLoadRationByDeviceCapabilities));
			_options.SetLastSessionType((SessionType) PlayerPrefs.GetInt("LastSessionType", 0));
			_options.SetFacebookName(PlayerPrefs.GetString("FacebookNameKey"));

			// In the editor, or when no identifier is stored, a new one is generated, stored and
			// flushed at once. Editor runs therefore get a fresh identifier on each Initialize.
			if (!DeviceInfo.IsEditor && PlayerPrefs.HasKey("UniqueIdentifier"))
			{
				_options.SetUniqueIdentifier(PlayerPrefs.GetString("UniqueIdentifier"));
			}
			else
			{
				_options.SetUniqueIdentifier(GenerateUniqueIdentifier());
				PlayerPrefs.SetString("UniqueIdentifier", _options.UniqueIdentifier);
				Save();
			}

			var deferredPurchases = PlayerPrefs.GetString("DeferredPurchases");
			var deferredPurchased = deferredPurchases.FromSemicolonSeparatedStringToDictionary<Dictionary<string, string>, string, string>();
			_options.SetDeferredPurchases(deferredPurchased);

			deferredPurchases = PlayerPrefs.GetString("IOSDeferredPurchases");
			var iosDeferredPurchases = new List<string>();
			// A split failure is logged and leaves the list empty, so loading continues.
			try
			{
				iosDeferredPurchases = deferredPurchases.Split(new [] { ';' }, StringSplitOptions.RemoveEmptyEntries).ToList();
			}
			catch (Exception e)
			{
				SLogger.LogException(e);
			}
			_options.SetIOSDeferredPurchases(iosDeferredPurchases);

			_options.SetEnableChat(PlayerPrefs.GetInt("EnableChat", 1) == 1);
			_options.SetParentalControlEmail(PlayerPrefs.GetString("ParentalControlEmail"));
			_options.SetParentalControlPassword(PlayerPrefs.GetString("ParentalControlPassword"));

			int confirmationCode = PlayerPrefs.GetInt("ParentalControlConfirmationCode");
			if (confirmationCode != int.MaxValue)
			{
				SetParentalControlConfirmationCode(0);
			}
			else
				_options.SetParentalControlConfirmationCode(confirmationCode);

			_options.SetEnableFPS(PlayerPrefs.GetInt("EnableFPS", 0) == 1);
			_options.SetAverageFPSInterval(PlayerPrefs.GetInt("EnableAverageFPS", 0));
			_options.SetCoins((long)(PlayerPrefs.GetFloat("Coins", 0)));

			// Runs after all values are loaded, so any values it resets override the ones just
			// read.
			ResetNeededOptionsIfGameUpdated();

			// The mode-to-server map is loaded only in debug builds.
			if (DeviceInfo.IsDebugBuild)
			{
				_options.SetModeServerDictionary(PlayerPrefs.GetString("ModeServerDict").FromSemicolonSeparatedStringToDictionary<Dictionary<int, int>, int, int>());
			}
		}

		/// <summary>
		/// Compares culture-formatted short date strings. On a new day it stores today's string and
		/// returns true, so only the first call each day returns true.
		/// </summary>
		private static bool IsFirstGameStartToday()
		{
			var lastGameStartDate = PlayerPrefs.GetString("LastDateApplicationStarted", string.Empty);
			if (lastGameStartDate == DateTime.Today.ToShortDateString())
			{
				return false;
			}
			
			PlayerPrefs.SetString("LastDateApplicationStarted", DateTime.Today.ToShortDateString());
			return true;
		}

		/// <summary>
		/// When the stored build number is below 82, or missing (read as 0), rating state is
		/// cleared, the rate-us period is set to FirstTimeRateUsPeriod, the game count is zeroed,
		/// and fancy graphics is turned off on weaker devices. The change is saved and flagged as a
		/// game update. The number is then always written as 82, so the reset happens once.
		/// </summary>
		private void ResetNeededOptionsIfGameUpdated()
		{
			int version = PlayerPrefs.GetInt("BuildNumber", 0);
			if (version < 82)
			{
				SetIsRated(false);
				SetRateUsPeriod(FirstTimeRateUsPeriod);
				SetGamesStarted(0);
				if (!DeviceInfo.IsPowerfulDevice)
				{
					SetFancyGraphics(false);
				}
				Save();
				_options.SetGameUpdated(true);
			}
			version = 82;
			PlayerPrefs.SetInt("BuildNumber", version);
		}

		private void SetEnableShadowProjector(bool enable)
		{
			_options.SetEnableShadowProjector(enable);
			PlayerPrefs.SetInt(OptionsItemType.EnableShadowProjector.ToString(), enable ? 1 : 0);
		}

		/// <summary>
		/// Writes when the value differs or when forced, and returns whether it wrote. Reset forces
		/// the write so the skin key is restored even though the value is unchanged. The long is
		/// stored cast to int.
		/// </summary>
		private bool SetSkin(long value, bool forceChange)
		{
			if (_options.Skin != value || forceChange)
			{
				_options.SetSkin(value);
				PlayerPrefs.SetInt("Skin", (int) value);
				return true;
			}
			return false;
		}

		private void OnChangeEnableAutoHighlightMyChunks()
		{
			// The handler is copied to a local before the null check, so an unsubscribe between
			// check and call cannot leave a null delegate to invoke; the same pattern is used by
			// each raiser below.
			var handler = ChangeEnableAutoHighlightMyChunks;
			if (handler != null) handler();
		}

		private void OnChangeTimeAutoHideMyChunks()
		{
			var handler = ChangeTimeAutoHideMyChunks;
			if (handler != null) handler();
		}

		private void OnOptionsSaved()
		{
			var handler = OptionsSaved;
			if (handler != null) handler();
		}

		private void OnChangeSkinSucceeded()
		{
			var handler = ChangeSkinSucceeded;
			if (handler != null) handler();
		}

		private void OnChangeEnableFPS()
		{
			var handler = ChangeEnableFPS;
			if (handler != null) handler();
		}
	}
}
