/*
 * Base for an ad back end that handles banner, fullscreen and rewarded ads. Subclasses implement
 * the session, preload, display and refresh calls and report outcomes through the protected On
 * methods, which raise the public events only when a handler is attached. Readiness flags and ad
 * ids are shared state that subclasses set; the banner id comes from Initialize and the fullscreen
 * id from the FullscreenAdId setter.
 */
using System;
using Planet.Enums;
// ReSharper disable EventNeverSubscribedTo.Global

namespace Planet.Ads {
    public abstract class AbstractAdsProvider {
        public event Action BannerAdDisplayed;
        public event Action BannerAdFailedToLoad;
        public event Action BannerAdHid;
        public event Action BannerAdsReady;
        
        public event Action FullscreenAdDismissed;
        public event Action FullscreenAdDisplayed;
        public event Action FullscreenAdFailedToLoad;

        public event Action<bool> RewardedAdClosed;
        public event Action RewardedAdDisplayed;
        public event Action RewardedAdFailedToLoad;

        /// <summary>
        /// Written only by SetAdsType; nothing in this class reads or checks it, so subclasses
        /// decide what it means.
        /// </summary>
        protected AdsType EnabledAdsTypes { get; private set; }
        public virtual bool IsBannerAdsReady { get; protected set; }
        public virtual bool IsFullscreenAdsReady { get; protected set; }
        public virtual bool IsRewardedAdsReady { get; protected set; }
        
        protected string BannerId;
        protected string FullscreenId;
        /// <summary>
        /// Write-only, so callers can replace the fullscreen id but not read it back.
        /// </summary>
        public virtual string FullscreenAdId { set { FullscreenId = value; } }

        public virtual void DisplayBannerAds() {}

        /// <summary>
        /// OnBannerAdHid is private, so an override that skips base never raises BannerAdHid.
        /// </summary>
        public virtual void HideBannerAds() { OnBannerAdHid(); }

        /// <summary>
        /// The base version ignores direction and only stores the banner id.
        /// </summary>
        public virtual void Initialize(string bannerId, OffsetDirection direction) {
            BannerId = bannerId;
        }

        public abstract void DisplayFullscreenAds();
        
        public abstract void DisplayRewardedAds();
        
        public abstract void EndSession();

        public abstract void PreloadFullscreenAds();

        public abstract void RefreshBannerAds();
        
        public void SetAdsType(AdsType adsTypes) { EnabledAdsTypes = adsTypes; }

        public abstract void StartSession(bool isTestMode, Gender gender, int age, long userId,
                bool gdprUserConsentAvailable);
        
        protected virtual void OnBannerAdDisplayed() { BannerAdDisplayed?.Invoke(); }
        protected void OnBannerAdFailedToLoad() { BannerAdFailedToLoad?.Invoke(); }
        protected virtual void OnBannerAdsReady() { BannerAdsReady?.Invoke(); }
        
        protected void OnFullscreenAdDismissed() { FullscreenAdDismissed?.Invoke(); }
        protected void OnFullscreenAdDisplayed() { FullscreenAdDisplayed?.Invoke(); }
        protected void OnFullscreenAdFailedToLoad() { FullscreenAdFailedToLoad?.Invoke(); }

        /// <summary>
        /// The finished flag goes to RewardedAdClosed handlers unchanged.
        /// </summary>
        protected void OnRewardedAdClosed(bool finished) { RewardedAdClosed?.Invoke(finished); }
        protected void OnRewardedAdDisplayed() { RewardedAdDisplayed?.Invoke(); }
        protected void OnRewardedAdFailedToLoad() { RewardedAdFailedToLoad?.Invoke(); }

        private void OnBannerAdHid() { BannerAdHid?.Invoke(); }
    }
}
