/*
 * Reward task kinds with explicit values 0 to 10, None being 0. Each social task has its own
 * number.
 */
namespace Planet.Enums.Store
{
    public enum RewardStoreItemType
    {
        None = 0,
        RewardedVideo = 1,
        TwitterPost = 2,
        TwitterFollow = 3,
        FacebookPost = 4,
        FacebookLike = 5,
        YoutubeSubscribe = 6,
        CommunitySiteVisit = 7,
        UnknownPayableTask1 = 8,
        UnknownPayableTask2 = 9,
        UnknownPayableTask3 = 10
    }
}
