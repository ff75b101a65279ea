/*
 * Declares the contract for the game's ads manager. It covers events for the banner, fullscreen
 * and rewarded lifecycles, state and configuration properties, enabling calls, and show and hide
 * calls. The show calls take an optional LocationType that defaults to None. The file also defines
 * LocationType and OffsetDirection; AppodealAdapter.Initialize uses OffsetDirection to choose the
 * banner edge.
 */
using System;
using Planet.Enums;
using Planet.Scripts.Enums;
using Planet.Tools;
using Planet.Tools.Map;

namespace Planet.Ads
{
    public interface IAdsManager
    {
        event Action<Vector2i> BannerAdDisplayed;

        event Action BannerAdFailedToLoad;

        event Action BannerAdHid;

        event Action FullscreenAdDismissed;

        event Action FullscreenAdDisplayed;

        event Action<bool> RewardedAdClosed;

        event Action RewardedAdDisplayed;

        event Action RewardedAdFailedToLoad;

        AdsConfigurationState AdsConfigurationState { get; }

        bool BannerAdWillBeShown { get; }

        Couple<int, OffsetDirection> BannerConfiguration { get; }

        bool Enabled { get; }

        bool IsBannerAdDisplayed { get; }
        
        bool IsDisplayingFullscreenAds { get; }

        bool IsFullscreenAdCached { get; }

        bool IsGoingToDisplayFullscreenAds { get; set; }

        string RawConfigurationText { get; }

        bool SkipDisplayingFullscreenAd { get; set; }

        void DisableRewarded();

        void HideBannerAds();
        
        void SetEnabledAdsTypes(AdsType adsType);
        
        bool IsEnabledAndSessionStarted(AdsType type);
        
        bool IsFullscreenAdCachedForLocation(LocationType location);
        
        void SetAdsState(bool enabled);
        
        void ShowBannerAd(LocationType location = LocationType.None);

        void ShowFullscreenAd(LocationType location = LocationType.None, bool ignoreLimits = false);

        void ShowRewardedAd();
    }

    public enum LocationType
    {
        None,

        MainMenu,

        Teleport,

        Loading
    }

    /// <summary>
    /// AppodealAdapter maps Top and Bottom to banner positions and logs an error for None.
    /// </summary>
    public enum OffsetDirection
    {
        None,

        Top,

        Bottom
    }
}
