/*
 * Reward store item built from a pPayableTask and a revenue amount, exposing URLs and a reward
 * type.
 */
using Planet.Enums.Store;
using protocol;

namespace Planet.Model.Store
{
    public interface IRewardStoreItem : IStoreItem
    {
        string ImageUrl { get; set; }
        RewardStoreItemType RewardStoreItemType { get; }
        string Url { get; }

        void Initialize (pPayableTask rewardedActivity, long revenueAmount);
    }
}
