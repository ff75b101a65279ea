/*
 * Wraps the Appodeal Unity SDK in one scene component. Initialize sets user data, logging,
 * disabled networks and the enabled ad-type mask, registers this object as the SDK's banner,
 * interstitial and rewarded listener, then initializes the SDK. SDK callbacks are logged and
 * raised again as plain C# events that AppodealAdapter subscribes to. Other code reaches the
 * component through a static instance set in Awake, so Awake must run before Instance() is used.
 * Rewarded and skippable-video callbacks share _rewardedVideoIsDisplaying, which decides whether a
 * close is reported as a rewarded close or a fullscreen close.
 */
using System;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;
using Planet.Enums;
using Planet.Tools;
using UnityEngine;

namespace Planet.Ads
{
    public class AppodealAd : MonoBehaviour, IInterstitialAdListener, IBannerAdListener, IRewardedVideoAdListener
    {
        /// <summary>
        /// Ad-type mask used for every fullscreen operation here: the readiness checks, the show
        /// call, and the flags passed to Appodeal.initialize when fullscreen ads are enabled.
        /// </summary>
        const int FullscreenAdTypes = 3;

        /// <summary>
        /// True when the fullscreen mask is loaded or the SDK reports it precached.
        /// ShowFullscreenAd repeats this same test before it shows anything.
        /// </summary>
        public bool IsFullscreenReady => Appodeal.isLoaded(FullscreenAdTypes) ||
                                         Appodeal.isPrecache(FullscreenAdTypes);

        /// <summary>
        /// Checks only isLoaded for rewarded video; unlike IsFullscreenReady, the precache state is
        /// not consulted.
        /// </summary>
        public bool IsRewardedAdsReady => Appodeal.isLoaded(Appodeal.REWARDED_VIDEO);

        /// <summary>
        /// Set in Awake and returned by Instance(); it stays null until some AppodealAd component
        /// has awoken.
        /// </summary>
        static AppodealAd _instance;

        /// <summary>
        /// Static, so all instances share it. Only Initialize sets it, and only to true when
        /// AdsType.Fullscreen is enabled; ShowFullscreenAd does nothing while it is false.
        /// </summary>
        static bool _isInterstitialEnabled;

        /// <summary>
        /// Holds the Appodeal banner constant of the banner currently shown, or 0 when none is
        /// shown. OnApplicationFocus resumes a banner only when this is non-zero.
        /// </summary>
        int _currentBannerPosition;

        /// <summary>
        /// Set by ShowRewardedAd and cleared when the rewarded show closes or fails. The
        /// load-failure and skippable-close callbacks use it to tell a requested rewarded show
        /// apart from background SDK activity.
        /// </summary>
        bool _rewardedVideoIsDisplaying;

        /// <summary>
        /// Reset when a skippable video is shown and set when it finishes. If that video closes
        /// while a rewarded show is pending, this value is reported as the finished flag.
        /// </summary>
        bool _skippableVideoFinished;

        public event Action BannerFailedToLoad;
        public event Action BannerLoaded;

        public event Action BannerShown;

        public event Action FullscreenClosed;

        public event Action FullscreenFailedToLoad;

        public event Action FullscreenLoaded;

        public event Action FullscreenShown;

        /// <summary>
        /// The argument tells whether the video was watched to the end, as reported by the SDK
        /// close callback or taken from _skippableVideoFinished.
        /// </summary>
        public event Action<bool> RewardedClosed;

        public event Action RewardedFailedToLoad;

        public event Action RewardedShown;

        /// <summary>
        /// Clears _currentBannerPosition to 0 even for an unmatched position, so regaining focus
        /// will not resume a hidden banner.
        /// </summary>
        public void HideBanner(BannerPosition bannerPosition)
        {
            switch (bannerPosition)
            {
                case BannerPosition.Top:
                    Appodeal.hide(Appodeal.BANNER_TOP);

                    break;
                case BannerPosition.Bottom:
                    Appodeal.hide(Appodeal.BANNER_BOTTOM);

                    break;
            }

            _currentBannerPosition = 0;
        }

        /// <summary>
        /// Configures the SDK in a fixed order: user settings, log level, testing flag, callback
        /// listeners, muting, location check and disabled networks. Only after these does it call
        /// Appodeal.initialize with the mask built from enabledAdsTypes. Show and cache calls
        /// depend on this having run.
        /// </summary>
        public void Initialize(string appKey, bool isTestMode, AdsType enabledAdsTypes,
                               Gender gender, int age, long userId, bool gdprUserConsentAvailable)
        {
            var userSettings = new UserSettings();
            userSettings.setUserId(userId.ToString())
                        .setAge(age);

            // Gender is left unset when it is NotSpecified. Any value other than Male maps to
            // FEMALE.
            if (gender != Gender.NotSpecified)
            {
                userSettings.setGender(gender == Gender.Male ? UserSettings.Gender.MALE : UserSettings.Gender.FEMALE);
            }

            // Test mode turns on verbose SDK logging and SDK testing; outside test mode, logging
            // is off.
            Appodeal.setLogLevel(isTestMode ? Appodeal.LogLevel.Verbose : Appodeal.LogLevel.None);

            Appodeal.setTesting(isTestMode);

            Appodeal.setBannerCallbacks(this);
            Appodeal.setInterstitialCallbacks(this);
            Appodeal.setRewardedVideoCallbacks(this);

            Appodeal.muteVideosIfCallsMuted(true);

            Appodeal.disableLocationPermissionCheck();

            Appodeal.disableNetwork("flurry");
            Appodeal.disableNetwork("inmobi");
            Appodeal.disableNetwork("startapp");
            Appodeal.disableNetwork("mobvista");
            Appodeal.disableNetwork("ogury");
            Appodeal.disableNetwork("unity_ads");

            // Builds the SDK mask from the AdsType flags. For example, Banner | Fullscreen gives
            // Appodeal.BANNER | FullscreenAdTypes and enables interstitials; with no matching
            // flags, the mask stays 0.
            var enabledTypes = 0;

            if (enabledAdsTypes.HasFlagFast(AdsType.Banner))
            {
                enabledTypes |= Appodeal.BANNER;
            }

            if (enabledAdsTypes.HasFlagFast(AdsType.Rewarded))
            {
                enabledTypes |= Appodeal.REWARDED_VIDEO;
            }

            if (enabledAdsTypes.HasFlagFast(AdsType.Fullscreen))
            {
                enabledTypes |= FullscreenAdTypes;
                _isInterstitialEnabled = true;
            }

            // Logs the AdsType flags as they were passed in, not the numeric mask built above.
            SLogger.Log(SLogger.LogComponents.Ads, () => $"Enabled Appodeal flags: {enabledAdsTypes}");

            Appodeal.initialize(appKey, enabledTypes, gdprUserConsentAvailable);
        }

        /// <summary>
        /// Returns the component stored by Awake. AppodealAdapter dereferences the result directly,
        /// without a null check.
        /// </summary>
        public static AppodealAd Instance()
        {
            return _instance;
        }

        /// <summary>
        /// Any position other than Top or Bottom reports not ready.
        /// </summary>
        public bool IsBannerAdsReady(BannerPosition bannerPosition)
        {
            switch (bannerPosition)
            {
                case BannerPosition.Top:
                    return Appodeal.isLoaded(Appodeal.BANNER_TOP);
                case BannerPosition.Bottom:
                    return Appodeal.isLoaded(Appodeal.BANNER_BOTTOM);
                default:
                    return false;
            }
        }

        /// <summary>
        /// Asks the SDK to cache a banner at the given position; an unmatched position does
        /// nothing.
        /// </summary>
        public void PreloadBannerAd(BannerPosition bannerPosition)
        {
            switch (bannerPosition)
            {
                case BannerPosition.Top:
                    Appodeal.cache(Appodeal.BANNER_TOP);
                    break;
                case BannerPosition.Bottom:
                    Appodeal.cache(Appodeal.BANNER_BOTTOM);
                    break;
            }
        }

        public void PreloadFullscreenAd()
        {
        }

        /// <summary>
        /// Records the position before calling show, so OnApplicationFocus can later resume this
        /// banner.
        /// </summary>
        public void ShowBannderAd(BannerPosition bannerPosition)
        {
            switch (bannerPosition)
            {
                case BannerPosition.Top:
                    _currentBannerPosition = Appodeal.BANNER_TOP;
                    Appodeal.show(Appodeal.BANNER_TOP);
                    break;
                case BannerPosition.Bottom:
                    _currentBannerPosition = Appodeal.BANNER_BOTTOM;
                    Appodeal.show(Appodeal.BANNER_BOTTOM);
                    break;
            }
        }

        /// <summary>
        /// Returns silently when fullscreen was not enabled in Initialize, or when nothing is
        /// loaded or precached. In those cases callers receive no event at all.
        /// </summary>
        public void ShowFullscreenAd()
        {
            if (!_isInterstitialEnabled)
            {
                return;
            }

            if (Appodeal.isLoaded(FullscreenAdTypes) ||
                Appodeal.isPrecache(FullscreenAdTypes))
            {
                Appodeal.show(FullscreenAdTypes);
            }
        }

        /// <summary>
        /// Sets the displaying flag before calling show, so the fail and close callbacks for this
        /// show see it set. This method makes no readiness check.
        /// </summary>
        public void ShowRewardedAd()
        {
            _rewardedVideoIsDisplaying = true;
            Appodeal.show(Appodeal.REWARDED_VIDEO);
        }

        /// <summary>
        /// Raises RewardedClosed. Both onRewardedVideoClosed and onSkippableVideoClosed call it.
        /// </summary>
        protected void OnRewardedClosed(bool finished)
        {
            RewardedClosed?.Invoke(finished);
        }

        protected void OnRewardedFailedToLoad()
        {
            RewardedFailedToLoad?.Invoke();
        }

        protected void OnRewardedShown()
        {
            RewardedShown?.Invoke();
        }

        /// <summary>
        /// Stores this object's own AppodealAd as the static instance; a later Awake on another
        /// component replaces it.
        /// </summary>
        void Awake()
        {
            _instance = GetComponent<AppodealAd>();
        }

        /// <summary>
        /// When focus returns, asks the SDK to resume the banner recorded by ShowBannderAd. This is
        /// skipped while the position is 0.
        /// </summary>
        void OnApplicationFocus(bool hasFocus)
        {
            if (hasFocus && _currentBannerPosition != 0)
            {
                Appodeal.onResume(_currentBannerPosition);
            }
        }

        #region IBannerAdListener implementation

        /// <summary>
        /// Banner callbacks log and forward to events. Clicks and expiry are only logged, not
        /// forwarded.
        /// </summary>
        public void onBannerLoaded(bool isPrecache)
        {
            SLogger.Log(SLogger.LogComponents.Ads, () => $"Appodeal: Banner loaded");

            BannerLoaded?.Invoke();
        }

        public void onBannerFailedToLoad()
        {
            SLogger.Log(SLogger.LogComponents.Ads, () => $"Appodeal: Banner failed");

            BannerFailedToLoad?.Invoke();
        }

        public void onBannerShown()
        {
            SLogger.Log(SLogger.LogComponents.Ads, () => $"Appodeal: Banner opened");

            BannerShown?.Invoke();
        }

        public void onBannerClicked()
        {
            SLogger.Log(SLogger.LogComponents.Ads, () => $"Appodeal: banner clicked");
        }

        public void onBannerExpired()
        {
            SLogger.Log(SLogger.LogComponents.Ads, () => $"Appodeal: Banner Expired");
        }

        #endregion

        #region IInterstitialAdListener implementation

        /// <summary>
        /// Interstitial callbacks map to the Fullscreen* events. Clicks and expiry are only logged.
        /// </summary>
        public void onInterstitialLoaded(bool isPrecache)
        {
            SLogger.Log(SLogger.LogComponents.Ads, () => $"Appodeal: Interstitial loaded");

            FullscreenLoaded?.Invoke();
        }

        public void onInterstitialFailedToLoad()
        {
            SLogger.Log(SLogger.LogComponents.Ads, () => $"Appodeal: Interstitial failed");

            FullscreenFailedToLoad?.Invoke();
        }

        public void onInterstitialShown()
        {
            SLogger.Log(SLogger.LogComponents.Ads, () => $"Appodeal: Interstitial opened");

            FullscreenShown?.Invoke();
        }

        public void onInterstitialClosed()
        {
            SLogger.Log(SLogger.LogComponents.Ads, () => $"Appodeal: Interstitial closed");

            FullscreenClosed?.Invoke();
        }

        public void onInterstitialClicked()
        {
            SLogger.Log(SLogger.LogComponents.Ads, () => $"Appodeal: Interstitial clicked");
        }

        public void onInterstitialExpired()
        {
            SLogger.Log(SLogger.LogComponents.Ads, () => $"Appodeal: Interstitial Expired");
        }

        #endregion

        #region IRewardedVideoAdListener implementation

        /// <summary>
        /// A successful rewarded load is only logged; callers poll IsRewardedAdsReady instead.
        /// </summary>
        public void onRewardedVideoLoaded(bool precache)
        {
            SLogger.Log(SLogger.LogComponents.Ads, () => $"Appodeal: Rewarded Video loaded");
        }

        /// <summary>
        /// Forwards a load failure only while a rewarded show is pending, and clears the flag so
        /// that show's failure is reported once.
        /// </summary>
        public void onRewardedVideoFailedToLoad()
        {
            SLogger.Log(SLogger.LogComponents.Ads, () => $"Appodeal: Rewarded Video failed");

            if (_rewardedVideoIsDisplaying)
            {
                _rewardedVideoIsDisplaying = false;
                OnRewardedFailedToLoad();
            }
        }

        public void onRewardedVideoShown()
        {
            SLogger.Log(SLogger.LogComponents.Ads, () => $"Appodeal: Rewarded Video opened");

            OnRewardedShown();
        }

        /// <summary>
        /// Amount and name are only logged. Completion reaches listeners through the finished
        /// argument of RewardedClosed.
        /// </summary>
        public void onRewardedVideoFinished(double amount, string name)
        {
            SLogger.Log(SLogger.LogComponents.Ads, () => "Appodeal: Rewarded Video finished: Reward: " + amount + name);
        }

        /// <summary>
        /// Clears the flag before raising the event, so handlers already see no pending rewarded
        /// show.
        /// </summary>
        public void onRewardedVideoClosed(bool finished)
        {
            SLogger.Log(SLogger.LogComponents.Ads, () => $"Appodeal: Rewarded Video closed");

            _rewardedVideoIsDisplaying = false;
            OnRewardedClosed(finished);
        }

        public void onRewardedVideoExpired()
        {
            SLogger.Log(SLogger.LogComponents.Ads, () => $"Appodeal: Rewarded Video Expired");
        }

        public void onRewardedVideoClicked()
        {
            Debug.Log("Appodeal: Rewarded Video Clicked");
        }

        #endregion

        #region Skippable video callbacks

        /// <summary>
        /// Skippable-video callbacks feed the same Fullscreen* events as interstitials.
        /// </summary>
        public void onSkippableVideoLoaded()
        {
            SLogger.Log(SLogger.LogComponents.Ads, () => $"Appodeal: Video loaded");

            FullscreenLoaded?.Invoke();
        }

        public void onSkippableVideoFailedToLoad()
        {
            SLogger.Log(SLogger.LogComponents.Ads, () => $"Appodeal: Video failed");

            FullscreenFailedToLoad?.Invoke();
        }

        public void onSkippableVideoShown()
        {
            SLogger.Log(SLogger.LogComponents.Ads, () => $"Appodeal: Video opened");

            FullscreenShown?.Invoke();

            _skippableVideoFinished = false;
        }

        public void onSkippableVideoFinished()
        {
            SLogger.Log(SLogger.LogComponents.Ads, () => $"Appodeal: Video finished");

            _skippableVideoFinished = true;
        }

        /// <summary>
        /// A close while a rewarded show is pending becomes a rewarded close, using
        /// _skippableVideoFinished as its flag. For example, a video shown and then closed without
        /// onSkippableVideoFinished gives RewardedClosed(false). Any other close raises
        /// FullscreenClosed.
        /// </summary>
        public void onSkippableVideoClosed()
        {
            if (_rewardedVideoIsDisplaying)
            {
                SLogger.Log(SLogger.LogComponents.Ads, () => $"Appodeal: Rewarded Video closed from onSkippableVideoClosed");

                _rewardedVideoIsDisplaying = false;
                OnRewardedClosed(_skippableVideoFinished);
            }
            else
            {
                SLogger.Log(SLogger.LogComponents.Ads, () => $"Appodeal: Video closed");

                FullscreenClosed?.Invoke();
            }
        }

        #endregion

        /// <summary>
        /// The banner positions this wrapper maps to Appodeal constants; AppodealAdapter derives
        /// the value from OffsetDirection.
        /// </summary>
        public enum BannerPosition
        {
            Top,

            Bottom
        }
    }
}
