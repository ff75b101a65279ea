/*
 * Holds the signed-in player's account data and raises Updated when it changes. UpdateInfo copies
 * a server pUserAccount message in and can also store a new session secret; SetCoins and the Skin
 * setter each change one value. Every one of these paths ends in a single OnUpdated call, so
 * listeners read the whole new state at once. Login state comes from SessionSecret alone, and
 * ClearSession ends it.
 */
using System;
using System.Collections.Generic;
using Planet.Enums;
using Planet.Tools;
using protocol;

namespace Planet.Model.Options
{
	/// <summary>
	/// Player account state filled from server pUserAccount messages; Updated fires after a full
	/// update, a coins set or a skin change.
	/// </summary>
	public class Account : IAccount
	{
		public Account()
		{
			RewardedActivities = new List<pPayableTask>();
			Purchases = new List<pPurchase>();
			PlayerName = string.Empty;
		}

		public event Action Updated;

		public int Age { get; private set; }

		public string AuthNickname { get; set; }

		public string AuthPassword { get; set; }

		public DateTime BonusTime { get; private set; }

		public long BonusTimeLeft { get; private set; }

		public long Coins { get; private set; }

		public Gender Gender { get; private set; }

		/// <summary>
		/// Zero means no session: it is the default value and what ClearSession writes.
		/// </summary>
		public bool IsLoggedIn { get { return SessionSecret != 0; } }

		public bool IsPrivilegeStatus { get; set; }

		public int MaxOwnedRoomsCount { get; private set; }

		public long PlayerId { get; private set; }

		public string PlayerName { get; set; }

		public List<pPurchase> Purchases { get; set; }

		public bool RegistrationStarted { get; set; }

		public int RegularBonusProgress { get; private set; }

		public bool RemoveAdsPurchased { get; set; }

		public List<pPayableTask> RewardedActivities { get; set; }

		public long SessionSecret { get; private set; }

		public bool ShouldJoinMapAutomaticallyAfterConnectionLost { get; set; }

		private long _skin;

		public long Skin
		{
			get
			{
				return _skin;
			}

			set
			{
				// Setting the skin it already has raises no Updated event.
				if ( _skin == value )
				{
					return;
				}
				_skin = value;
				OnUpdated();
			}
		}

		public void ClearSession()
		{
			SessionSecret = 0;
		}

		public void SetCoins( long coins )
		{
			Coins = coins;
			OnUpdated();
		}

		/// <summary>
		/// Fields guarded by a Specified flag keep their old value when the message omits them,
		/// while gender, age, purchases and rewarded activities are overwritten on every call.
		/// </summary>
		public void UpdateInfo( pUserAccount userAccountInfo, long? sessionSecret = null )
		{
			if ( sessionSecret != null )
			{
				SessionSecret = sessionSecret.Value;
				SLogger.LogToReport( SLogger.LogComponents.Network, "User was logged in with [SessionSecret=***]" );
			}

			if ( userAccountInfo.user.nicknameSpecified )
			{
				PlayerName = userAccountInfo.user.nickname;
			}
			PlayerId = userAccountInfo.user.id;
			Coins = userAccountInfo.coins;
			Purchases = userAccountInfo.purchases;

			if ( userAccountInfo.user.skinSpecified )
			{
				// Writes the field rather than Skin, so the setter's event does not fire here and
				// the single OnUpdated at the end covers the change.
				_skin = userAccountInfo.user.skin;
			}

			if ( userAccountInfo.regular_bonus_time_leftSpecified )
			{
				BonusTimeLeft = userAccountInfo.regular_bonus_time_left;
			}

			if ( userAccountInfo.regular_bonus_progressSpecified )
			{
				RegularBonusProgress = userAccountInfo.regular_bonus_progress;
			}

			if ( userAccountInfo.user.genderSpecified )
			{
				Gender = userAccountInfo.user.gender ? Gender.Male : Gender.Female;
			}
			else
			{
				Gender = Gender.NotSpecified;
			}

			// A message without an age sets Age to 10.
			Age = userAccountInfo.user.ageSpecified ? userAccountInfo.user.age : 10;

			// The bonus deadline is recomputed only when this message carries BonusTimeLeft.
			if ( userAccountInfo.regular_bonus_time_leftSpecified )
			{
				// BonusTimeLeft is in milliseconds: a value of 60000 puts BonusTime one minute
				// after now.
				BonusTime = DateTime.Now.AddMilliseconds( BonusTimeLeft );
			}
			RewardedActivities = userAccountInfo.payable_tasks;

			if ( userAccountInfo.max_owned_rooms_countSpecified )
			{
				MaxOwnedRoomsCount = userAccountInfo.max_owned_rooms_count;
			}

			SLogger.LogToReport( SLogger.LogComponents.Network,
				"Update account info: [player_id: " + PlayerId +
				", player_name: " + PlayerName +
				", skin: " + Skin + ", Coins: " + Coins + ", SessionSecret: ***]" );

			if ( userAccountInfo.is_privilegedSpecified )
			{
				IsPrivilegeStatus = userAccountInfo.is_privileged;
			}

			OnUpdated();
		}

		private void OnUpdated()
		{
			// Copying the delegate first means a handler removed on another thread between the
			// check and the call cannot leave a null to invoke.
			var handler = Updated;
			if ( handler != null ) handler();
		}
	}
}
