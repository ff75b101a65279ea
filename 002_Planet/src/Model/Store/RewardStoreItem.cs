/*
 * Store entry for a rewarded task (pPayableTask) that pays coins rather than costing money, so it
 * shows no price. Initialize takes the reward kind, sprite, link and image link from the task,
 * then calls the base with the task type as Id and the given coin amount. SetName looks up the
 * label by reward kind.
 */
using Planet.Enums;
using Planet.Enums.Store;
using Planet.Tools;
using Planet.Tools.Extensions;
using protocol;

namespace Planet.Model.Store
{
    internal class RewardStoreItem : StoreItem, IRewardStoreItem
    {
        public string ImageUrl { get; set; }
        public RewardStoreItemType RewardStoreItemType { get; private set; }
        public string Url { get; private set; }

        public override string PriceString => null;

        public override StoreItemType StoreItemType => StoreItemType.Reward;

        public void Initialize(pPayableTask rewardedActivity, long revenueAmount)
        {
            RewardStoreItemType = rewardedActivity.type.ToRewardStoreItemType();
            Sprite = $"Reward/{RewardStoreItemType}";
            Url = rewardedActivity.url;
            // The message is passed as a lambda, so the string is built only if the logger invokes
            // it.
            SLogger.Log(SLogger.LogComponents.Store, () => $"{RewardStoreItemType} : {Url}");
            ImageUrl = rewardedActivity.image_url;

            // Because the Id is the task type, two rewards of the same type count as equal.
            Initialize((int)rewardedActivity.type, revenueAmount); //Set Name dependent on RewardStoreItemType 
        }

        public override void SetName()
        {
            Name = LangResources.GetResourceByRewardStoreItemType(RewardStoreItemType);
        }
    }
}
