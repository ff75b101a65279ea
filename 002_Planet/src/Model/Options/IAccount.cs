/*
 * Holds the player's account state: login credentials, profile fields, coin balance, bonus timing,
 * purchases, rewarded activities and session secret. Subscribers learn about changes through the
 * Updated event. UpdateInfo takes a protocol account message and can optionally also take a
 * session secret. ClearSession and SetCoins change state directly, and several properties also
 * have setters.
 */
using System;
using System.Collections.Generic;
using Planet.Enums;
using protocol;

namespace Planet.Model.Options
{
	public interface IAccount
	{
		event Action Updated;

		string AuthNickname { get; set; }

		string AuthPassword { get; set; }

		int Age { get; }

		/// <summary>
		/// Время конца жизни бонуса ( в случае использования нескольких бонусов - конец крупного бонуса)
		/// </summary>
		DateTime BonusTime { get; }

		/// <summary>
		/// Время в миллисекундах
		/// </summary>
		long BonusTimeLeft { get; }

		long Coins { get; }

		Gender Gender { get; }

		bool IsLoggedIn { get; }

		bool IsPrivilegeStatus { get; set; }

		int MaxOwnedRoomsCount { get; }

		long PlayerId { get; }

		string PlayerName { get; set; }

		List<pPurchase> Purchases { get; set; }

		bool RegistrationStarted { get; set; }

		int RegularBonusProgress { get; }

		bool RemoveAdsPurchased { get; set; }

		List<pPayableTask> RewardedActivities { get; set; }

		long SessionSecret { get; }

		bool ShouldJoinMapAutomaticallyAfterConnectionLost { get; set; }

		long Skin { get; set; }

		void ClearSession();

		void SetCoins(long coins);

		/// <summary>
		/// The session secret is optional, so a call can refresh account info without supplying a
		/// new secret.
		/// </summary>
		void UpdateInfo(pUserAccount userAccountInfo, long? sessionSecret = null);
	}
}
