/*
 * Runs reward store actions and rewarded videos. Success is reported with the item type, failure
 * with a RewardService.FailReason, and a separate event fires when an ad is displayed.
 */
using Planet.Enums.Store;
using Planet.Model.Store;

namespace Planet.Service.Rewards
{
	public interface IRewardService
	{
		event System.Action<RewardService.FailReason> ActionFailed;
		event System.Action<RewardStoreItemType> ActionSucceeded;
		event System.Action RewardedAdDisplayed;

		void PerformAction(IRewardStoreItem item);
		void PerformRewardedVideo();
	}
}
