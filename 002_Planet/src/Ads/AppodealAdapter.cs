/*
 * Adapts the AppodealAd component to the AbstractAdsProvider contract. Initialize picks the app
 * key and banner position. StartSession ensures an agent object exists, initializes the SDK
 * through AppodealAd.Instance(), and subscribes private handlers that turn AppodealAd events into
 * the base class's On* notifications. Display, hide, refresh and readiness calls forward to the
 * same static instance, so that instance must exist before they are used.
 */
using Planet.Enums;
using Planet.Tools;

namespace Planet.Ads
{
    public class AppodealAdapter : AbstractAdsProvider
    {
        /// <summary>
        /// The banner slot used by every show, hide, readiness and refresh call. It is Top until
        /// Initialize maps a direction.
        /// </summary>
        AppodealAd.BannerPosition _bannerPosition;

        /// <summary>
        /// Both ids receive the same key, because StartSession initializes the SDK with
        /// FullscreenId alone and banners share that key.
        /// </summary>
        public AppodealAdapter()
        {
            BannerId = "YOUR_APPODEAL_APP_KEY";
            FullscreenId = "YOUR_APPODEAL_APP_KEY";
            _bannerPosition = AppodealAd.BannerPosition.Top;
        }

        /// <summary>
        /// Setter only; it writes the value to both BannerId and FullscreenId so they remain one
        /// key.
        /// </summary>
        public override string FullscreenAdId
        {
            set
            {
                BannerId = value;
                FullscreenId = value;
            }
        }

        public override bool IsBannerAdsReady => AppodealAd.Instance()
            .IsBannerAdsReady(_bannerPosition);

        public override bool IsFullscreenAdsReady => AppodealAd.Instance()
            .IsFullscreenReady;

        public override bool IsRewardedAdsReady => AppodealAd.Instance()
            .IsRewardedAdsReady;

        /// <summary>
        /// These handlers are subscribed in StartSession and forward AppodealAd events to
        /// base-class notifications. Fullscreen loads are only logged.
        /// </summary>
        void AppodealOnBannerFailedToLoad()
        {
            OnBannerAdFailedToLoad();

            SLogger.Log(SLogger.LogComponents.Ads, () => "AppodealAd - failed to load banner. ");
        }

        void AppodealOnFailedToLoad()
        {
            OnRewardedAdFailedToLoad();
        }

        void AppodealOnRewardedClosed(bool finished)
        {
            OnRewardedAdClosed(finished);
        }

        void AppodealOnRewardedShown()
        {
            OnRewardedAdDisplayed();
        }

        void OnBannerLoaded()
        {
            SLogger.Log(SLogger.LogComponents.Ads, () => "AppodealAd - Received banner ad");
            OnBannerAdsReady();
        }

        void OnBannerShown()
        {
            SLogger.Log(SLogger.LogComponents.Ads, () => "AppodealAd - OnBannerShown");
            OnBannerAdDisplayed();
        }

        void OnFullscreenClosed()
        {
            OnFullscreenAdDismissed();
        }

        void OnFullscreenFailedToLoad()
        {
            OnFullscreenAdFailedToLoad();

            SLogger.Log(SLogger.LogComponents.Ads, () => "AppodealAd - Failed To Receive Ad Interstitial");
        }

        void OnFullscreenLoaded()
        {
            SLogger.Log(SLogger.LogComponents.Ads, () => "AppodealAd - Received Ad Interstitial");
        }

        void OnFullscreenShown()
        {
            OnFullscreenAdDisplayed();
        }

        /// <summary>
        /// Shows the banner first, then calls the base implementation.
        /// </summary>
        public override void DisplayBannerAds()
        {
            AppodealAd.Instance()
                .ShowBannderAd(_bannerPosition);

            base.DisplayBannerAds();
        }

        /// <summary>
        /// If AppodealAd skips the show because fullscreen is disabled or not ready, nothing is
        /// raised.
        /// </summary>
        public override void DisplayFullscreenAds()
        {
            AppodealAd.Instance()
                .ShowFullscreenAd();
        }

        public override void DisplayRewardedAds()
        {
            AppodealAd.Instance()
                .ShowRewardedAd();
        }

        public override void EndSession()
        {
        }

        public override void HideBannerAds()
        {
            AppodealAd.Instance()
                .HideBanner(_bannerPosition);
            base.HideBannerAds();
        }

        /// <summary>
        /// FullscreenId takes the given id before the base call, and StartSession later initializes
        /// the SDK with it. Top and Bottom map to banner positions. None or any other value logs an
        /// error and keeps the previous position, which is Top by default.
        /// </summary>
        public override void Initialize(string bannerId, OffsetDirection direction)
        {
            FullscreenId = bannerId;
            base.Initialize(bannerId, direction);

            switch (direction)
            {
                case OffsetDirection.Top:
                    _bannerPosition = AppodealAd.BannerPosition.Top;

                    break;
                case OffsetDirection.Bottom:
                    _bannerPosition = AppodealAd.BannerPosition.Bottom;

                    break;
                default:
                    SLogger.LogError(SLogger.LogComponents.Ads,
                                     $"Incompatible OffsetDirection: {direction}");

                    break;
            }
        }

        public override void PreloadFullscreenAds()
        {
            SLogger.Log(SLogger.LogComponents.Ads, () => "AppodealAd - Preloading FullscreenAds");
            AppodealAd.Instance()
                .PreloadFullscreenAd();
        }

        /// <summary>
        /// Refreshing here means caching a new banner at the configured position.
        /// </summary>
        public override void RefreshBannerAds()
        {
            AppodealAd.Instance()
                .PreloadBannerAd(_bannerPosition);
        }

        /// <summary>
        /// Logs an error and returns early when no ad types are enabled. Otherwise it loads and
        /// instantiates the AppodealAdAgent resource if no object by that name exists, then
        /// initializes the SDK and subscribes the handlers.
        /// </summary>
        public override void StartSession(bool isTestMode, Gender gender, int age,
                                          long userId, bool gdprUserConsentAvailable)
        {
            SLogger.Log(SLogger.LogComponents.Ads, () => "AppodealAd - StartSession. ");

            if (EnabledAdsTypes == AdsType.None)
            {
                SLogger.LogError(SLogger.LogComponents.Ads, $"Appodeal enabled ads types is None. This shoudn't happen.");

                return;
            }

            if (UnityEngine.GameObject.Find("AppodealAdAgent") == null)
            {
                UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("AppodealAdAgent"));
            }

            SLogger.Log(SLogger.LogComponents.Ads, () =>
                                                       "Initialising Appodeal with GDPR consent : " +
                                                       gdprUserConsentAvailable.ToString());

            // Instance() is dereferenced here, so an AppodealAd must already have run Awake.
            AppodealAd.Instance()
                .Initialize(FullscreenId, isTestMode, EnabledAdsTypes, gender, age, userId, gdprUserConsentAvailable);

            AppodealAd.Instance()
                .FullscreenLoaded += OnFullscreenLoaded;

            AppodealAd.Instance()
                .FullscreenFailedToLoad += OnFullscreenFailedToLoad;

            AppodealAd.Instance()
                .FullscreenShown += OnFullscreenShown;

            AppodealAd.Instance()
                .FullscreenClosed += OnFullscreenClosed;

            AppodealAd.Instance()
                .BannerShown += OnBannerShown;

            AppodealAd.Instance()
                .BannerLoaded += OnBannerLoaded;

            AppodealAd.Instance()
                .BannerFailedToLoad += AppodealOnBannerFailedToLoad;

            AppodealAd.Instance()
                .RewardedShown += AppodealOnRewardedShown;

            AppodealAd.Instance()
                .RewardedClosed += AppodealOnRewardedClosed;

            AppodealAd.Instance()
                .RewardedFailedToLoad += AppodealOnFailedToLoad;
        }
    }
}
