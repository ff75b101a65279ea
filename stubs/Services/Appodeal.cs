// Stand-in for the Appodeal ads plug-in (namespaces AppodealAds.Unity.Api and AppodealAds.Unity.Common):
// there is no ad network here, so no ad is ever loaded or shown; an ad cached is reported as failed to
// load to the listener set for its kind.
using AppodealAds.Unity.Common;

namespace AppodealAds.Unity.Common
{
    public interface IBannerAdListener
    {
        void onBannerLoaded(bool isPrecache);
        void onBannerFailedToLoad();
        void onBannerShown();
        void onBannerClicked();
        void onBannerExpired();
    }

    public interface IInterstitialAdListener
    {
        void onInterstitialLoaded(bool isPrecache);
        void onInterstitialFailedToLoad();
        void onInterstitialShown();
        void onInterstitialClosed();
        void onInterstitialClicked();
        void onInterstitialExpired();
    }

    public interface IRewardedVideoAdListener
    {
        void onRewardedVideoLoaded(bool precache);
        void onRewardedVideoFailedToLoad();
        void onRewardedVideoShown();
        void onRewardedVideoFinished(double amount, string name);
        void onRewardedVideoClosed(bool finished);
        void onRewardedVideoExpired();
        void onRewardedVideoClicked();
    }
}

namespace AppodealAds.Unity.Api
{
    /// <summary>What the game tells the ad network of its user; kept here, sent nowhere.</summary>
    public class UserSettings
    {
        public enum Gender
        {
            OTHER,
            MALE,
            FEMALE
        }

        public string UserId { get; private set; }

        public int Age { get; private set; }

        public Gender UserGender { get; private set; }

        public UserSettings setUserId(string userId)
        {
            UserId = userId;
            return this;
        }

        public UserSettings setAge(int age)
        {
            Age = age;
            return this;
        }

        public UserSettings setGender(Gender gender)
        {
            UserGender = gender;
            return this;
        }
    }

    public static class Appodeal
    {
        public const int NONE = 0;
        public const int INTERSTITIAL = 3;
        public const int BANNER = 4;
        public const int BANNER_BOTTOM = 8;
        public const int BANNER_TOP = 16;
        public const int REWARDED_VIDEO = 128;

        public enum LogLevel
        {
            None,
            Debug,
            Verbose
        }

        private static IBannerAdListener _bannerListener;
        private static IInterstitialAdListener _interstitialListener;
        private static IRewardedVideoAdListener _rewardedVideoListener;

        /// <summary>
        /// Does nothing here; the real plug-in starts its ad SDK in this call.
        /// </summary>
        public static void initialize(string appKey, int adTypes, bool hasConsent)
        {
        }

        public static void setLogLevel(LogLevel level)
        {
        }

        public static void setTesting(bool test)
        {
        }

        public static void muteVideosIfCallsMuted(bool value)
        {
        }

        public static void disableLocationPermissionCheck()
        {
        }

        public static void disableNetwork(string network)
        {
        }

        public static void setBannerCallbacks(IBannerAdListener listener)
        {
            _bannerListener = listener;
        }

        public static void setInterstitialCallbacks(IInterstitialAdListener listener)
        {
            _interstitialListener = listener;
        }

        public static void setRewardedVideoCallbacks(IRewardedVideoAdListener listener)
        {
            _rewardedVideoListener = listener;
        }

        public static bool isLoaded(int adTypes)
        {
            return false;
        }

        public static bool isPrecache(int adTypes)
        {
            return false;
        }

        /// <summary>Nothing is loaded, so nothing is shown.</summary>
        public static bool show(int adTypes)
        {
            return false;
        }

        public static void hide(int adTypes)
        {
        }

        public static void onResume(int adTypes)
        {
        }

        public static void cache(int adTypes)
        {
            // Failure is reported at once, inside this call; the real plug-in reports load results
            // later, from its own callbacks.
            if ((adTypes & (BANNER | BANNER_BOTTOM | BANNER_TOP)) != 0 && _bannerListener != null)
            {
                _bannerListener.onBannerFailedToLoad();
            }
            if ((adTypes & INTERSTITIAL) != 0 && _interstitialListener != null)
            {
                _interstitialListener.onInterstitialFailedToLoad();
            }
            if ((adTypes & REWARDED_VIDEO) != 0 && _rewardedVideoListener != null)
            {
                _rewardedVideoListener.onRewardedVideoFailedToLoad();
            }
        }
    }
}
