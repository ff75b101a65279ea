/*
 * Picks, shows and hides banner, fullscreen and rewarded ads by routing calls to provider adapters
 * that are built from a downloaded XML configuration, and re-raises the adapters' callbacks as its
 * own events. The constructor starts the download. When the downloader reports the text, TryParse
 * fills the per-type entry lists, weight ranges and thresholds and creates one adapter per network
 * name, falling back to the bundled DefaultAdsConfiguration resource if parsing fails. Each Show
 * method and StartSession wrap their work in a local action that runs at once when a configuration
 * is parsed, or else waits in a single pending slot until the next successful parse with ads on.
 * SetAdsState starts or ends the adapters' session, and each Show method needs a started session.
 * Adapter callbacks update shared display flags, and several outgoing events are deferred through
 * the delayed-start launcher.
 */
#region Usings

using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Planet.Controller;
using Planet.Enums;
using Planet.Model.Options;
using Planet.Scripts.Enums;
using Planet.Service.Options;
using Planet.Tools;
using Planet.Tools.Map;
using UnityEngine;

#endregion

namespace Planet.Ads
{
    /// <summary>
    /// Owns every adapter it creates for its whole lifetime, since no code here removes entries
    /// from _adsProviders.
    /// </summary>
    public class AdsManager : IAdsManager
    {
        /// <summary>
        /// Static, so these per-type startup delays, read by ShouldSkipAdForFirstStartGameToday,
        /// are shared by every instance and survive re-parsing. TryParse overwrites an entry only
        /// when its attribute parses as an integer. Both start at 0, which never skips because
        /// Time.realtimeSinceStartup is never negative.
        /// </summary>
        private static readonly Dictionary<AdsType, int> SecondsToSkipBeforeAd = new Dictionary<AdsType, int>
                                                                                 {
                                                                                     {AdsType.Banner, DefaultSecondsToSkipBeforeAd},
                                                                                     {AdsType.Fullscreen, DefaultSecondsToSkipBeforeAd}
                                                                                 };

        /// <summary>
        /// As a const, its value 0 is already available to the static initializer above. It is also
        /// the starting value for the call thresholds and weight totals set in the constructor.
        /// </summary>
        private const int DefaultSecondsToSkipBeforeAd = 0;

        private readonly IAccount _account;
        /// <summary>
        /// Per ad type, the parsed service entries in file order; TryParse appends to these lists
        /// and no code here clears them.
        /// </summary>
        private readonly Dictionary<AdsType, List<AdConfig>> _adConfigs;
        /// <summary>
        /// Adapters keyed by lower-cased network name. Holds only non-null adapters, at most one
        /// per name, however many service entries share that name.
        /// </summary>
        private readonly Dictionary<string, AbstractAdsProvider> _adsProviders;
        /// <summary>
        /// Per ad type, how many counted show calls must pass before the ad is actually displayed;
        /// read from bannerStartFrom and fullscreenStartFrom.
        /// </summary>
        private readonly Dictionary<AdsType, int> _adStartFrom;
        /// <summary>
        /// Running end of the weight ranges for each type. Each parsed entry raises it by its
        /// weight plus one, and GetActiveNetwork draws a random number below it.
        /// </summary>
        private readonly Dictionary<AdsType, int> _adTotalWeights;
        /// <summary>
        /// Fixed in the constructor from the screen height; Z is used as the banner height in
        /// pixels.
        /// </summary>
        private readonly Vector2i _bannerSizeInPx;
        private readonly IDelayedStartLauncher _delayedStartLauncher;
        private readonly IDownloader _downloader;
        private readonly IOptionsService _optionsService;

        /// <summary>
        /// Single pending slot for work that must wait for the configuration; a later assignment
        /// replaces whatever was parked before.
        /// </summary>
        private Action _afterSuccessfulParseAction;

        /// <summary>
        /// True once a configuration, downloaded or default, has been parsed. EndSession clears it,
        /// so the next StartSession downloads again.
        /// </summary>
        private bool _isConfigAvailable;
        /// <summary>
        /// Raw flag behind IsGoingToDisplayFullscreenAds; it is only read through that property,
        /// which also checks its age against _time.
        /// </summary>
        private bool _isGoingToDisplayFullscreenAds;
        private bool _isSessionStarted;
        private int _minMemorySizeForAppodealBanner;
        private int _minMemorySizeForAppodealFullscreen;
        private OffsetDirection _offsetDirection;

        /// <summary>
        /// Value of Tools.CurrentTimeInSeconds when a fullscreen ad last reported being displayed.
        /// A value of 0 means none yet, which turns the cooldown check off.
        /// </summary>
        private double _prevFullscreenShowTime;
        /// <summary>
        /// Minimum seconds between fullscreen ads, taken from the fullscreenCooldown attribute; it
        /// is 0 when that attribute is missing or not an integer.
        /// </summary>
        private int _fullscreenCooldown;
        /// <summary>
        /// Set when a fullscreen ad hid a banner that callers wanted, so the dismissal handler can
        /// show the banner again.
        /// </summary>
        private bool _shouldShowBannerAfterFullscreenDismissed;
        /// <summary>
        /// Whether callers currently want a banner. ShowBannerAd sets it, HideBannerAds clears it,
        /// and AdsProviderOnBannerAdDisplayed hides any banner that arrives while it is false.
        /// </summary>
        private bool _showBannerAds;

        /// <summary>
        /// Entry of the banner that was asked to display. Non-null means a banner is considered
        /// shown, and the deferred BannerAdDisplayed event is skipped once this is nulled.
        /// </summary>
        private AdConfig _shownConfig;
        /// <summary>
        /// Ticks of DateTime.Now at the last write to IsGoingToDisplayFullscreenAds.
        /// </summary>
        private long _time;
        /// <summary>
        /// Set when a matching banner adapter existed but was not ready, so the next BannerAdsReady
        /// callback retries ShowBannerAd.
        /// </summary>
        private bool _waitingForBannerAdsReady;

        /// <summary>
        /// Bit mask of the ad types callers allow; IsEnabled checks it together with Enabled and
        /// the parsed entries.
        /// </summary>
        private AdsType _enabledAdsType = AdsType.All;
        /// <summary>
        /// Cleared by DisableRewarded; TryParse then leaves Rewarded out of the merged types it
        /// uses when creating adapters.
        /// </summary>
        private bool _enableRewardedAds = true;

        public event Action<Vector2i> BannerAdDisplayed;
        public event Action BannerAdFailedToLoad;
        public event Action BannerAdHid;
        public event Action FullscreenAdDismissed;
        public event Action FullscreenAdDisplayed;
        public event Action<bool> RewardedAdClosed;
        public event Action RewardedAdDisplayed;
        public event Action RewardedAdFailedToLoad;

        public AdsConfigurationState AdsConfigurationState { get; private set; }
        public bool BannerAdWillBeShown
        {
            get
            {
                // True once the session is running and the stored banner call count has reached
                // bannerStartFrom. It does not look at adapter readiness or at the first-start
                // delay.
                return _isSessionStarted && !(_optionsService.Options.BannerAdsCallsCount < _adStartFrom[AdsType.Banner]);
            }
        }
        public Couple<int, OffsetDirection> BannerConfiguration { get; private set; }
        public bool Enabled { get; private set; }

        public bool IsBannerAdDisplayed { get; private set; }

        public bool IsDisplayingFullscreenAds { get; private set; }

        public bool IsFullscreenAdCached
        {
            get
            {
                // Any adapter with a ready fullscreen ad counts, whatever the location and whether
                // or not fullscreen ads are enabled.
                return _adsProviders.Keys.Any(adsProvider => _adsProviders[adsProvider].IsFullscreenAdsReady);
            }
        }

        public bool IsGoingToDisplayFullscreenAds
        {
            get
            {
                // The flag expires on its own: 30 seconds after the last write it reads false even
                // if nothing reset it, so a display attempt blocks further fullscreen requests for
                // at most that long.
                return _isGoingToDisplayFullscreenAds && TimeSpan.FromTicks(DateTime.Now.Ticks - _time).TotalSeconds < 30;
            }
            set
            {
                _isGoingToDisplayFullscreenAds = value;
                // Every write restamps the time, writes of false included.
                _time = DateTime.Now.Ticks;
            }
        }

        public string RawConfigurationText { get; private set; }
        /// <summary>
        /// One-shot: when true, the next ShowFullscreenAd call consumes it and returns without
        /// showing anything.
        /// </summary>
        public bool SkipDisplayingFullscreenAd { get; set; }

        public AdsManager(IAccount account, IOptionsService optionsService, IDelayedStartLauncher delayedStartLauncher, IDownloader downloader)
        {
            // Fresh per-type tables. Thresholds and weight totals begin at 0, and the Rewarded
            // total exists so rewarded entries get weight ranges like the other types.
            _adConfigs = new Dictionary<AdsType, List<AdConfig>>();
            _adsProviders = new Dictionary<string, AbstractAdsProvider>();
            _adStartFrom = new Dictionary<AdsType, int>
                           {
                               {AdsType.Banner, DefaultSecondsToSkipBeforeAd},
                               {AdsType.Fullscreen, DefaultSecondsToSkipBeforeAd}
                           };
            _adTotalWeights = new Dictionary<AdsType, int>
                              {
                                  {AdsType.Banner, DefaultSecondsToSkipBeforeAd},
                                  {AdsType.Fullscreen, DefaultSecondsToSkipBeforeAd},
                                  {AdsType.Rewarded, DefaultSecondsToSkipBeforeAd}
                              };

            _account = account;
            _delayedStartLauncher = delayedStartLauncher;
            _optionsService = optionsService;
            _downloader = downloader;
            // Subscribed before the first download, so the parse handler also runs for the
            // download started at the end of this constructor.
            _downloader.ConfigurationDownloaded += DownloaderOnConfigurationDownloaded;

            // The screen height, converted from pixels to dp, picks one of two fixed banner sizes:
            // below 720 dp it is 320x50 dp, otherwise 728x90 dp, each rounded to pixels.
            var heightInDp = DisplayMetricsUtil.PixelToDp(Screen.height);
            //firstly, we must set size by heightInDp because dom advertisement takes care about width
            if (heightInDp < 720)
            {
                _bannerSizeInPx = DisplayMetricsUtil.DpToPixelRound(new Vector2i(320, 50));
            }
            else
            {
                _bannerSizeInPx = DisplayMetricsUtil.DpToPixelRound(new Vector2i(728, 90));
            }

            SLogger.Log(SLogger.LogComponents.Ads, () => $"Height in Dp: {heightInDp}");

            // Set before the first parse because TryParse only reads the enabled attribute while
            // Enabled is true.
            Enabled = true;
            // No configuration is parsed yet, so this call always starts a download.
            DownloadAdsConfiguration();
        }

        /// <summary>
        ///     Disables the rewarded.
        /// </summary>
        public void DisableRewarded()
        {
            // A second call returns here without logging again.
            if (!_enableRewardedAds)
            {
                return;
            }

            // A call after the session started is only logged. The flag is still cleared, but
            // adapters created by an earlier parse keep the types they were given.
            if (_isSessionStarted)
            {
                SLogger.LogError(SLogger.LogComponents.Ads, "This should be called before Starting Session");
            }

            SLogger.Log(SLogger.LogComponents.Ads, () => "Disable Rewarded ads");

            _enableRewardedAds = false;
        }

        /// <summary>
        ///     Hides the banner ads.
        /// </summary>
        public void HideBannerAds()
        {
            // Cleared before any early return, so even a call that reaches no adapter causes a
            // banner still loading to be hidden when it reports displayed.
            _showBannerAds = false;

            // Nothing to do while ads are switched off and no banner is up.
            if (!Enabled && !IsBannerAdDisplayed)
            {
                return;
            }

            // Cancels a pending ready-retry so a late BannerAdsReady callback does not bring the
            // banner back.
            _waitingForBannerAdsReady = false;

            if (!_isConfigAvailable)
            {
                return;
            }

            if (!_isSessionStarted)
            {
                return;
            }

            SLogger.Log(SLogger.LogComponents.Ads, () => "AdsManager - Hide All Banner Ads");

            // Nulled before the adapters are told to hide, so any deferred BannerAdDisplayed event
            // that has not run yet drops itself.
            _shownConfig = null;
            SLogger.Log(SLogger.LogComponents.Ads, () => " _shownConfig = null;");
            foreach (var adsProvider in _adsProviders.Keys)
            {
                if (_adsProviders[adsProvider] != null)
                {
                    _adsProviders[adsProvider].HideBannerAds();
                }
            }
        }

        public void SetEnabledAdsTypes(AdsType adsType)
        {
            SLogger.Log(SLogger.LogComponents.Ads, () => $"AdsManager initialized with next AdsType: {adsType}");
            // The mask is replaced, not merged, and dropping Banner also hides a banner already on
            // screen.
            _enabledAdsType = adsType;
            if (!adsType.HasFlagFast(AdsType.Banner))
            {
                HideBannerAds();
            }
        }

        public bool IsEnabledAndSessionStarted(AdsType type)
        {
            return IsEnabled(type) && _isSessionStarted;
        }

        private bool IsEnabled(AdsType type)
        {
            // A type counts as enabled only when it is in the caller mask, ads are on or the type
            // is Rewarded (which survives SetAdsState(false)), and at least one parsed entry of
            // that type exists.
            if (_enabledAdsType.HasFlagFast(type))
            {
                if (Enabled || type == AdsType.Rewarded)
                {
                    return _adConfigs.ContainsKey(type);
                }
            }
            return false;
        }

        /// <summary>
        ///     Determines whether fullscreen ad cached for specified location.
        /// </summary>
        /// <param name="location">The location.</param>
        /// <returns><c>true</c> if fullscreen ad cached for specified location; otherwise, <c>false</c>.</returns>
        public bool IsFullscreenAdCachedForLocation(LocationType location)
        {
            try
            {
                if (!IsEnabledAndSessionStarted(AdsType.Fullscreen))
                {
                    return false;
                }
                if (_adConfigs == null)
                {
                    return false;
                }
                if (!_adConfigs.ContainsKey(AdsType.Fullscreen))
                {
                    return false;
                }
                // Unlike ShowFullscreenAd, entries with an empty location list are not counted
                // here; only entries that name this location add their network.
                var names = new List<string>();

                foreach (var adConfig in _adConfigs[AdsType.Fullscreen])
                {
                    if (adConfig.Locations.Contains(location))
                    {
                        names.Add(adConfig.AdNetworkName);
                    }
                }
                bool foundCachedAd = false;
                if (_adsProviders == null)
                {
                    return false;
                }
                // Returns true on the first adapter that is ready and also named by a matching
                // entry.
                foreach (string adsProvider in _adsProviders.Keys)
                {
                    if (_adsProviders[adsProvider].IsFullscreenAdsReady && names.Contains(adsProvider))
                    {
                        foundCachedAd = true;
                        break;
                    }
                }
                return foundCachedAd;
            }
            catch (Exception e)
            {
                // Any exception is logged and reported as no cached ad.
                SLogger.LogException(e);
                return false;
            }
        }

        public void SetAdsState(bool enabled)
        {
            // Turning ads off takes Banner and Fullscreen out of the mask but keeps Rewarded, so
            // rewarded ads can keep the session alive.
            if (!enabled)
            {
                AdsConfigurationState = AdsConfigurationState.DisabledByPurchase;
                _enabledAdsType &= ~AdsType.Banner;
                _enabledAdsType &= ~AdsType.Fullscreen;
            }

            Enabled = enabled;

            // With ads off, the session stays up only if Rewarded is still in the mask and a
            // Rewarded entry was parsed. In that case StartSession runs, returning at once if a
            // session is already running.
            if (Enabled || IsEnabled(AdsType.Rewarded))
            {
                StartSession(Debug.isDebugBuild, _account.Gender, _account.Age, _account.PlayerId, _optionsService.Options.GDPRUserConsentAvailable);
                // Rewarded is always added back to the mask here, so a call with true also
                // restores Rewarded if the mask had lost it.
                SetEnabledAdsTypes(_enabledAdsType | AdsType.Rewarded);
            }
            else
            {
                // Ending the session also clears the config flag and the whole mask; a later
                // SetAdsState with ads on starts a new session and downloads the configuration
                // again.
                EndSession();
            }
            SLogger.Log(SLogger.LogComponents.Ads, () => $"SetAdsState: {enabled}");
        }

        /// <summary>
        ///     Shows the banner ad.
        /// </summary>
        /// <param name="location">The location.</param>
        public void ShowBannerAd(LocationType location = LocationType.None)
        {
            // Needs Banner in the mask, ads on, a parsed Banner entry and a started session;
            // otherwise the call is dropped without any event.
            if (!IsEnabledAndSessionStarted(AdsType.Banner))
            {
                return;
            }
            _showBannerAds = true;
            // An already displayed banner is not shown again. The displayed handling runs once
            // more so listeners get BannerAdDisplayed with current coordinates, provided
            // _shownConfig is still set.
            if (IsBannerAdDisplayed)
            {
                SLogger.Log(SLogger.LogComponents.Ads, () => "AdsManager - ShowBannerAd - banner already displayed");
                AdsProviderOnBannerAdDisplayed();
                return;
            }

            void Action()
            {
                if (!_isConfigAvailable)
                {
                    return;
                }
                _delayedStartLauncher.PerformAction(() => _optionsService.SetBannerAdsCallsCount(_optionsService.Options.BannerAdsCallsCount + 1));
                // Until the stored count reaches bannerStartFrom the banner is skipped; with the
                // default 0, the first call already shows.
                if (_optionsService.Options.BannerAdsCallsCount < _adStartFrom[AdsType.Banner])
                {
                    SLogger.Log(SLogger.LogComponents.Ads, () => $"Skipping displaying Banner OptionsService.Options.BannerAdsCallsCount: {_optionsService.Options.BannerAdsCallsCount}; AdStartFrom[AdsTypes.Banner]{_adStartFrom[AdsType.Banner]}");
                    return;
                }
                // On the day's first start, the banner is also skipped until
                // secondsToSkipBeforeBannerAd seconds of real time have passed.
                if (ShouldSkipAdForFirstStartGameToday(AdsType.Banner))
                {
                    return;
                }

                // TryParse fills location lists only for Fullscreen entries, so every Banner entry
                // has an empty list and passes this filter. The entries are then tried by
                // descending weight.
                var list = _adConfigs[AdsType.Banner].Where(a => a.Locations.Contains(location) || a.Locations.Count == 0).OrderByDescending(a => a.Weight).ToList();
                SLogger.Log(SLogger.LogComponents.Ads, () => "AdsManager - Showing Banner Ad");
                _waitingForBannerAdsReady = false;
                // The first ready adapter is displayed and recorded in _shownConfig. An adapter
                // that exists but is not ready arms the ready-retry, and entries with no adapter
                // are skipped.
                foreach (var adsConfig in list)
                {
                    if (_adsProviders.ContainsKey(adsConfig.AdNetworkName))
                    {
                        if (_adsProviders[adsConfig.AdNetworkName].IsBannerAdsReady)
                        {
                            _shownConfig = adsConfig;
                            _adsProviders[adsConfig.AdNetworkName].DisplayBannerAds();
                            IsBannerAdDisplayed = true;
                            SLogger.Log(SLogger.LogComponents.Ads, () => $"_shownConfig = adsConfig; : {_shownConfig}");
                            return;
                        }

                        _waitingForBannerAdsReady = true;
                    }
                }
            }

            // Runs now if the configuration is parsed. Otherwise the action is parked, replacing
            // any other parked action, and a download starts.
            if (_isConfigAvailable)
            {
                Action();
            }
            else
            {
                _afterSuccessfulParseAction = Action;
                DownloadAdsConfiguration();
            }
        }

        /// <summary>
        ///     Shows the fullscreen ad.
        /// </summary>
        /// <param name="location">The location.</param>
        /// <param name="ignoreLimits">Ignore cooldown and first day of install restriction to show fullscreen ad</param>
        public void ShowFullscreenAd(LocationType location = LocationType.None,bool ignoreLimits = false)
        {
            if (SkipDisplayingFullscreenAd)
            {
                SkipDisplayingFullscreenAd = false;
                return;
            }

            if (!IsEnabledAndSessionStarted(AdsType.Fullscreen))
            {
                return;
            }

            // Cooldown check, skipped when no ad has been shown yet or ignoreLimits is set. For
            // example, with fullscreenCooldown 60 and the last ad at 1000 s, a call at 1030 s
            // returns (30 < 60) and a call at 1061 s goes on.
            if (((Tools.Tools.CurrentTimeInSeconds - _prevFullscreenShowTime) < _fullscreenCooldown) && !(_prevFullscreenShowTime <= 0) && !ignoreLimits)
            {
                return;
            }

            void Action()
            {
                if (!_isConfigAvailable)
                {
                    return;
                }

                // Counted on every call that reaches the parsed configuration, before the other
                // checks. If the setter stores the value and the count starts at 0,
                // fullscreenStartFrom 3 skips the first two calls and lets the third through.
                // ignoreLimits does not bypass this threshold.
                _optionsService.SetFullscreenAdsCallsCount(_optionsService.Options.FullscreenAdsCallsCount + 1);
                if (_optionsService.Options.FullscreenAdsCallsCount < _adStartFrom[AdsType.Fullscreen])
                {
                    SLogger.Log(SLogger.LogComponents.Ads, () => $"Skipping displaying Fullscreen OptionsService.Options.FullscreenAdsCallsCount: {_optionsService.Options.FullscreenAdsCallsCount}; AdStartFrom[AdsTypes.Fullscreen]{_adStartFrom[AdsType.Fullscreen]}");
                    return;
                }

                // Blocks a second request while an earlier display attempt is still pending, for
                // at most 30 seconds.
                if (IsGoingToDisplayFullscreenAds)
                {
                    return;
                }

                if (ShouldSkipAdForFirstStartGameToday(AdsType.Fullscreen) && !ignoreLimits)
                {
                    return;
                }

                // The weighted random pick comes first. The ordered list below is only a fallback
                // for when the pick lands on no network or its adapter is not ready.
                if (DisplayWeightedRandomFullscreenAd())
                {
                    return;
                }

                // Here both the entries for this location and the entries with no locations
                // qualify, tried by descending weight.
                var list = _adConfigs[AdsType.Fullscreen].Where(a => a.Locations.Contains(location) || a.Locations.Count == 0).OrderByDescending(a => a.Weight).ToList();
                SLogger.Log(SLogger.LogComponents.Ads, () => "AdsManager - Showing Fullscreen Ad");
                GC.Collect();
                // The first ready adapter displays its ad and marks a display as pending; each
                // adapter passed over for not being ready is asked to preload.
                foreach (var adsConfig in list)
                {
                    if (_adsProviders.ContainsKey(adsConfig.AdNetworkName))
                    {
                        if (_adsProviders[adsConfig.AdNetworkName].IsFullscreenAdsReady)
                        {
                            IsGoingToDisplayFullscreenAds = true;
                            _adsProviders[adsConfig.AdNetworkName].DisplayFullscreenAds();
                            return;
                        }
                        _adsProviders[adsConfig.AdNetworkName].PreloadFullscreenAds();
                    }
                }
            }

            if (_isConfigAvailable)
            {
                Action();
            }
            else
            {
                _afterSuccessfulParseAction = Action;
                DownloadAdsConfiguration();
            }
        }

        /// <summary>
        ///     Shows the rewarded ad.
        /// </summary>
        public void ShowRewardedAd()
        {
            var adsType = AdsType.Rewarded;

            // A rewarded request that cannot go ahead here, or that finds no ready adapter below,
            // raises RewardedAdFailedToLoad, so callers waiting for a result are told.
            if (!IsEnabledAndSessionStarted(adsType))
            {
                SLogger.Log(SLogger.LogComponents.Ads, () => $"Rewarded ads isn't ready");
                OnRewardedAdFailedToLoad();
                return;
            }

            void Action()
            {
                if (!_isConfigAvailable)
                {
                    SLogger.Log(SLogger.LogComponents.Ads, () => "Rewarded ads config isn't available");
                    OnRewardedAdFailedToLoad();
                    return;
                }

                // No location filter and no call counting: entries are tried by descending weight
                // and the first ready adapter is shown.
                var list = _adConfigs[adsType].OrderByDescending(a => a.Weight).ToList();
                SLogger.Log(SLogger.LogComponents.Ads, () => "AdsManager - Showing Rewarded Ad");
                GC.Collect();
                foreach (var adsConfig in list)
                {
                    if (_adsProviders.ContainsKey(adsConfig.AdNetworkName))
                    {
                        var provider = _adsProviders[adsConfig.AdNetworkName];
                        SLogger.Log(SLogger.LogComponents.Ads, () => $"Rewarded Ad provider {adsConfig.AdNetworkName}.IsRewardedAdsReady == {provider.IsRewardedAdsReady}");
                        if (provider.IsRewardedAdsReady)
                        {
                            provider.DisplayRewardedAds();
                            SLogger.Log(SLogger.LogComponents.Ads, () => $"Shown provider : {adsConfig.AdNetworkName}");
                            return;
                        }
                    }
                }

                SLogger.Log(SLogger.LogComponents.Ads, () => "Rewarded ads providers aren't ready");
                OnRewardedAdFailedToLoad();
            }

            if (_isConfigAvailable)
            {
                Action();
            }
            else
            {
                _afterSuccessfulParseAction = Action;
                DownloadAdsConfiguration();
            }
        }

        private void AdsProviderOnBannerAdDisplayed()
        {
            // Called by adapters when a banner appears and by ShowBannerAd to replay that state. A
            // banner that arrives after callers stopped wanting one is hidden straight away.
            if (!_showBannerAds)
            {
                HideBannerAds();
                SLogger.LogError(SLogger.LogComponents.Ads, "AdsProviderOnBannerAdDisplayed - Hide banner after displayed, because we are waiting that it to close");
                return;
            }

            SLogger.Log(SLogger.LogComponents.Ads, () => "AdsManager - AdsProviderOnBannerAdDisplayed");
            // Without a recorded entry, because no show request set one or HideBannerAds cleared
            // it, the banner is not treated as displayed.
            if (_shownConfig == null)
            {
                IsBannerAdDisplayed = false;
                SLogger.LogError(SLogger.LogComponents.Ads, "_shownConfig is null!!! " + System.Threading.Thread.CurrentThread.ManagedThreadId);
                return;
            }

            SLogger.Log(SLogger.LogComponents.Ads, () => "_shownConfig is Ok!!!" + System.Threading.Thread.CurrentThread.ManagedThreadId);

            IsBannerAdDisplayed = true;

            Vector2i coordinates;
            // The reported x is the right edge of a centred banner, (Screen.width + banner width)
            // / 2; for example, 1080 px wide with a 728 px banner gives 904. The y is the screen
            // height for a top banner or the banner height for a bottom one.
            switch (_offsetDirection)
            {
                case OffsetDirection.Top:
                    coordinates = new Vector2i((int)((Screen.width + _bannerSizeInPx.X) * 0.5f), Screen.height);
                    break;
                case OffsetDirection.Bottom:
                    coordinates = new Vector2i((int)((Screen.width + _bannerSizeInPx.X) * 0.5f), _bannerSizeInPx.Z);
                    break;
                case OffsetDirection.None:
                // None, or any other value, throws, so bannerPosition must resolve to Top or
                // Bottom before a banner reports displayed.
                default:
                    throw new ArgumentOutOfRangeException();
            }
            // Deferred, and dropped if the banner was hidden before the launcher runs it.
            _delayedStartLauncher.PerformAction(
                () =>
                {
                    if (_shownConfig != null)
                    {
                        OnBannerAdDisplayed(coordinates);
                    }
                });
        }

        private void AdsProviderOnBannerAdFailedToLoad()
        {
            IsBannerAdDisplayed = false;
            // Raised at once, unlike the hid event, which goes through the delayed launcher.
            OnBannerAdFailedToLoad();
        }

        private void AdsProviderOnBannerAdHid()
        {
            IsBannerAdDisplayed = false;
            _delayedStartLauncher.PerformAction(OnBannerAdHid);
        }

        private void AdsProviderOnBannerAdsReady()
        {
            // Only reacts while a show request is waiting. The flag is cleared first, and
            // ShowBannerAd may set it again if the adapter is still not ready. The retry uses the
            // default location.
            if (!_waitingForBannerAdsReady)
            {
                return;
            }
            _waitingForBannerAdsReady = false;
            ShowBannerAd();
        }

        /// <summary>
        ///     Handles the <see cref="E:FullscreenAdDismissed" /> event.
        /// </summary>
        private void AdsProviderOnFullscreenAdDismissed()
        {
            // All cleanup runs through the delayed launcher. It restores the banner if a
            // fullscreen ad hid it, then clears the display flags before listeners hear of the
            // dismissal.
            _delayedStartLauncher.PerformAction(
                () =>
                {
                    if (_shouldShowBannerAfterFullscreenDismissed)
                    {
                        SLogger.Log(SLogger.LogComponents.Ads, () => "AdsManager - Displaying banner after fullscreen");
                        ShowBannerAd();
                    }
                    _shouldShowBannerAfterFullscreenDismissed = false;
                    SLogger.Log(SLogger.LogComponents.Ads, () => "AdsManager - IsDisplayingFullscreenAds = false;");
                    IsDisplayingFullscreenAds = false;
                    // Writing false also restamps the time, so a new fullscreen request can
                    // proceed at once.
                    IsGoingToDisplayFullscreenAds = false;
                    FullscreenAdDismissed?.Invoke();
                },
                1,
                true,
                false);
        }

        /// <summary>
        ///     Handles the <see cref="E:FullscreenAdDisplayed" /> event.
        /// </summary>
        private void AdsProviderOnFullscreenAdDisplayed()
        {
            // HideBannerAds clears _showBannerAds, so the wish for a banner is copied out first
            // for the dismissal handler.
            if (_showBannerAds)
            {
                SLogger.Log(SLogger.LogComponents.Ads, () => "AdsManager - Hiding banner before fullscreen");
                _shouldShowBannerAfterFullscreenDismissed = _showBannerAds;
                HideBannerAds();
            }

            // Start point of the cooldown checked in ShowFullscreenAd.
            _prevFullscreenShowTime = Tools.Tools.CurrentTimeInSeconds;

            SLogger.Log(SLogger.LogComponents.Ads, () => "AdsManager - IsDisplayingFullscreenAds = true;");
            IsDisplayingFullscreenAds = true;
            FullscreenAdDisplayed?.Invoke();
        }

        /// <summary>
        ///     Handles the <see cref="E:FullscreenAdFailedToLoad" /> event.
        /// </summary>
        private void AdsProviderOnFullscreenAdFailedToLoad()
        {
            // Ends the pending state, so a new request does not wait out the 30-second window.
            IsGoingToDisplayFullscreenAds = false;
        }

        /// <summary>
        ///     Handles the <see cref="E:RewardedAdClosed" /> event.
        /// </summary>
        private void AdsProviderOnRewardedAdClosed(bool finished)
        {
            SLogger.Log(SLogger.LogComponents.Ads, () => "AdsManager - AdsProviderOnRewardedAdClosed");
            // The close event is deferred through the launcher, while the displayed and
            // failed-to-load events below are raised at once.
            _delayedStartLauncher.PerformAction(() => OnRewardedAdClosed(finished));
        }

        private void AdsProvidersOnRewardedAdDisplayed()
        {
            SLogger.Log(SLogger.LogComponents.Ads, () => "AdsManager - AdsProvidersOnRewardedAdDisplayed");
            OnRewardedAdDisplayed();
        }

        private void AdsProvidersOnRewardedAdFailedToLoad()
        {
            SLogger.Log(SLogger.LogComponents.Ads, () => "AdsManager - AdsProvidersOnRewardedAdFailedToLoad");
            OnRewardedAdFailedToLoad();
        }

        /// <summary>
        ///     Handles the <see cref="E:ConfigurationDownloaded" /> event.
        /// </summary>
        /// <param name="configuration">The configuration.</param>
        private void DownloaderOnConfigurationDownloaded(string configuration)
        {
            SLogger.Log(SLogger.LogComponents.Ads, () => $"ParseAdsConfiguration\r\n{configuration}");
            // A download that cannot be parsed falls back to the bundled DefaultAdsConfiguration
            // text asset. If that fails too, ads are switched off and the state ends as Error,
            // replacing the DisabledByPurchase value set by SetAdsState.
            if (!TryParse(configuration))
            {
                SLogger.LogError(SLogger.LogComponents.Ads, "Can't parse ads configuration.\r\nUsing default one from DefaultAdsConfiguration.xml");
                configuration = ((TextAsset)Resources.Load("DefaultAdsConfiguration")).text;
                if (!TryParse(configuration))
                {
                    SLogger.LogError(SLogger.LogComponents.Ads, "Default configuration can't be parsed too.");
                    SetAdsState(false);
                    AdsConfigurationState = AdsConfigurationState.Error;
                    return;
                }
                AdsConfigurationState = AdsConfigurationState.Default;
            }
            else
            {
                AdsConfigurationState = AdsConfigurationState.Downloaded;
            }
            // Holds whichever text was parsed, downloaded or default.
            RawConfigurationText = configuration;

            _isConfigAvailable = true;

            // When parsing leaves ads off (by purchase, the enabled attribute or an empty provider
            // list), the parked action is not run here and stays in the slot.
            if (!Enabled)
            {
                return;
            }

            foreach (var type in _adConfigs)
            {
                foreach (var config in type.Value)
                {
                    SLogger.Log(SLogger.LogComponents.Ads, () => config.ToString());
                }
            }

            foreach (var start in _adStartFrom)
            {
                SLogger.Log(SLogger.LogComponents.Ads, () => $"bannerStartFrom for {start.Key} is: {start.Value}");
            }

            if (_isConfigAvailable)
            {
                // The slot is cleared before the call, so an action that parks new work while
                // running keeps that work.
                var action = _afterSuccessfulParseAction;
                _afterSuccessfulParseAction = null;
                action?.Invoke();
            }
        }

        /// <summary>
        ///     Displays the weighted random fullscreen ad.
        /// </summary>
        /// <returns>True - displayed, False - errored</returns>
        private bool DisplayWeightedRandomFullscreenAd()
        {
            var networkName = GetActiveNetwork(AdsType.Fullscreen);
            SLogger.Log(SLogger.LogComponents.Ads, () => "DisplayWeightedRandomFullscreenAd networkName: " + networkName);
            // An empty name from GetActiveNetwork matches no adapter, so this returns false and
            // the caller falls back to the ordered list.
            if (!_adsProviders.ContainsKey(networkName))
            {
                SLogger.Log(SLogger.LogComponents.Ads, () => "AdsProviders.ContainsKey(networkName): " + _adsProviders.ContainsKey(networkName));
                return false;
            }

            if (!_adsProviders[networkName].IsFullscreenAdsReady)
            {
                return false;
            }

            // Marks the display as pending, shows the ad and asks the same adapter to preload the
            // next one.
            IsGoingToDisplayFullscreenAds = true;
            _adsProviders[networkName].DisplayFullscreenAds();
            _adsProviders[networkName].PreloadFullscreenAds();
            return true;
        }

        private void DownloadAdsConfiguration()
        {
            SLogger.Log(SLogger.LogComponents.Ads, () => $"DownloadAdsConfiguration");
            // With a configuration already parsed, the parked action runs directly and stays in
            // the slot; a missing action is only logged as an error.
            if (_isConfigAvailable)
            {
                if (_afterSuccessfulParseAction == null)
                {
                    SLogger.LogError(SLogger.LogComponents.Store, "_action == null in DownloaderOnConfigurationDownloaded. This shouldn't happen.");
                    return;
                }

                _afterSuccessfulParseAction();
            }
            else
            {
                SLogger.Log(SLogger.LogComponents.Ads, () => $"Downloading Ads configuration. ConfigId: {Constants.AdsConfigId}");
                // Otherwise a download starts, and DownloaderOnConfigurationDownloaded runs the
                // parked action after parsing.
                _downloader.DownloadConfiguration(Constants.AdsConfigURL);
            }
        }

        /// <summary>
        ///     Ends the session.
        /// </summary>
        private void EndSession()
        {
            // Hides banners before the flags below are cleared, because HideBannerAds reaches the
            // adapters only while the config flag and the session are set.
            HideBannerAds();
            foreach (var adsProvider in _adsProviders.Keys)
            {
                if (_adsProviders[adsProvider] != null)
                {
                    _adsProviders[adsProvider].EndSession();
                }
            }

            _isSessionStarted = false;
            // Clearing this forces a new download on the next StartSession; the parsed entries and
            // the adapters stay in memory.
            _isConfigAvailable = false;
            BannerConfiguration = null;
            SetEnabledAdsTypes(AdsType.None);
        }

        /// <summary>
        ///     Gets the active network.
        /// </summary>
        /// <param name="type">Ad type</param>
        /// <returns></returns>
        private string GetActiveNetwork(AdsType type)
        {
            // A total of 0 or less yields no network.
            if (_adTotalWeights[type] <= 0)
            {
                return string.Empty;
            }
            // Each entry owns the range (Start, End]. For example, weights 5 and 3 give A (0,5], B
            // (6,9] and a total of 10, so Next(1, 10) draws 1 to 9: 1 to 5 picks A, 7 to 9 picks
            // B, and 6 picks nothing.
            var result = new System.Random().Next(1, _adTotalWeights[type]);
            foreach (var adConfig in _adConfigs[type])
            {
                if (result > adConfig.Start && result <= adConfig.End)
                {
                    return adConfig.AdNetworkName;
                }
            }
            return string.Empty;
        }

        private AbstractAdsProvider GetAdsProdiver(string adName)
        {
            // Only the name appodeal maps to an adapter. It is created when the device is flagged
            // powerful or its memory meets either threshold, and a null result makes TryParse skip
            // the name.
            switch (adName)
            {
                case "appodeal":
                    if (DeviceInfo.IsPowerfulDevice || SystemInfo.systemMemorySize >= _minMemorySizeForAppodealFullscreen || SystemInfo.systemMemorySize >= _minMemorySizeForAppodealBanner)
                    {
                        return new AppodealAdapter();
                    }
                    return null;
                default:
                    SLogger.LogError(SLogger.LogComponents.Ads, $"There is no provider for such adName: {adName}");
                    return null;
            }
        }

        private void OnBannerAdDisplayed(Vector2i closeButtonCoordinates)
        {
            BannerAdDisplayed?.Invoke(closeButtonCoordinates);
        }

        private void OnBannerAdFailedToLoad()
        {
            BannerAdFailedToLoad?.Invoke();
        }

        private void OnBannerAdHid()
        {
            BannerAdHid?.Invoke();
        }

        private void OnRewardedAdClosed(bool finished)
        {
            // The delegate is copied once, so the handler that is logged is the one that is
            // invoked even if subscribers change in between.
            var handler = RewardedAdClosed;
            SLogger.Log(SLogger.LogComponents.Ads, () => $"OnRewardedAdClosed | Handler Name: {handler?.Method.Name ?? "null"}");
            handler?.Invoke(finished);
        }

        private void OnRewardedAdDisplayed()
        {
            RewardedAdDisplayed?.Invoke();
        }

        private void OnRewardedAdFailedToLoad()
        {
            var handler = RewardedAdFailedToLoad;
            SLogger.Log(SLogger.LogComponents.Ads, () => $"OnRewardedAdFailedToLoad | Handler Name: {handler?.Method.Name ?? "null"}");
            handler?.Invoke();
        }

        private void PreloadFullscreenAd()
        {
            // Asks every adapter to preload, including those created only for banners or rewarded
            // ads; StartSession calls it once the session flag is set.
            if (!_isSessionStarted || !_isConfigAvailable || !Enabled)
            {
                return;
            }
            foreach (var adsProvider in _adsProviders.Keys)
            {
                if (_adsProviders[adsProvider] != null)
                {
                    _adsProviders[adsProvider].PreloadFullscreenAds();
                }
            }
        }

        private bool ShouldSkipAdForFirstStartGameToday(AdsType type)
        {
            // Skips only on the first start of the day while real time since launch is below the
            // per-type delay. For example, with 45 configured, a request 20 s after that launch is
            // skipped and one at 50 s is not.
            if (_optionsService.Options.IsFirstApplicationStartToday && Time.realtimeSinceStartup < SecondsToSkipBeforeAd[type])
            {
                SLogger.Log(SLogger.LogComponents.Ads, () => $"Skipping displaying {type} Time.realtimeSinceStartup: {Time.realtimeSinceStartup}; AdStartFrom[{type}]: {SecondsToSkipBeforeAd[type]}");

                return true;
            }
            return false;
        }

        private void StartSession(bool isTestMode, Gender gender, int age, long userId, bool gdprUserConsentAvailable)
        {
            // A running session is never restarted; repeated SetAdsState calls return here.
            if (_isSessionStarted)
            {
                return;
            }

            void Action()
            {
                if (!_isConfigAvailable)
                {
                    return;
                }

                // Each adapter is started with the account data, and an exception from one adapter
                // is swallowed so the others still start.
                foreach (var adProvider in _adsProviders.Values)
                {
                    if (adProvider != null)
                    {
                        try
                        {
                            SLogger.Log(SLogger.LogComponents.Ads, () => $"AdsManager - initializing with gender: {gender}; age: {age}; userId: {userId}");
                            adProvider.StartSession(isTestMode, gender, age, userId, gdprUserConsentAvailable);
                        }
                        catch
                        {
                            // ignored
                        }
                    }
                }

                SLogger.Log(SLogger.LogComponents.Ads, () => "Session Started");
                // The session flag is set only after the adapters start, and PreloadFullscreenAd
                // returns early without it.
                _isSessionStarted = true;
                PreloadFullscreenAd();
            }

            // Parked and passed to DownloadAdsConfiguration, which runs it now if a configuration
            // is parsed, or after the next successful parse with ads on.
            _afterSuccessfulParseAction = Action;
            DownloadAdsConfiguration();
        }

        private bool TryParse(string configuration)
        {
            if (string.IsNullOrEmpty(configuration))
            {
                return false;
            }

            try
            {
                var xmlDoc = new XmlDocument();
                // With no resolver, the parser does not fetch external DTDs or entities that the
                // text refers to.
                xmlDoc.XmlResolver = null;

                xmlDoc.LoadXml(configuration);

                var rootNode = xmlDoc.DocumentElement;

                if (rootNode == null)
                {
                    return false;
                }

                // The enabled attribute can only turn ads off, and it is not read when they are
                // already off, for example by purchase. A missing or non-boolean value makes
                // bool.Parse throw, which fails the parse.
                if (Enabled)
                {
                    Enabled = bool.Parse(rootNode.GetAttribute("enabled"));
                    if (!Enabled)
                    {
                        SLogger.LogWarning(SLogger.LogComponents.Ads, () => "Ads disabled by config");
                    }
                }
                else
                {
                    SLogger.LogWarning(SLogger.LogComponents.Ads, () => "Ads disabled by purchase");
                }

                if (Enabled)
                {
                    // The remaining root attributes are read only while ads are on; Top is passed
                    // as the fallback position.
                    _offsetDirection = rootNode.GetAttribute("bannerPosition").EnumTryParse(OffsetDirection.Top);
                    // Height the UI should reserve: the banner pixel height scaled by
                    // NGUIScreenRatio and rounded up.
                    BannerConfiguration = new Couple<int, OffsetDirection>(MathU.CeilToInt(_bannerSizeInPx.Z * Tools.Tools.NGUIScreenRatio), _offsetDirection);

                    // int.TryParse leaves 0 when an attribute is missing or not an integer. So the
                    // cooldown, the start-from thresholds and the memory limits default to 0,
                    // while the static delays keep their previous values.
                    int.TryParse(rootNode.GetAttribute("fullscreenCooldown"), out _fullscreenCooldown);

                    int timeout;
                    int.TryParse(rootNode.GetAttribute("bannerStartFrom"), out timeout);
                    _adStartFrom[AdsType.Banner] = timeout;
                    int.TryParse(rootNode.GetAttribute("fullscreenStartFrom"), out timeout);
                    _adStartFrom[AdsType.Fullscreen] = timeout;

                    int secondsToSkipBeforeBannerAd;
                    if (int.TryParse(rootNode.GetAttribute("secondsToSkipBeforeBannerAd"), out secondsToSkipBeforeBannerAd))
                    {
                        SecondsToSkipBeforeAd[AdsType.Banner] = secondsToSkipBeforeBannerAd;
                    }

                    int secondsToSkipBeforeFullscreenAd;
                    if (int.TryParse(rootNode.GetAttribute("secondsToSkipBeforeFullscreenAd"), out secondsToSkipBeforeFullscreenAd))
                    {
                        SecondsToSkipBeforeAd[AdsType.Fullscreen] = secondsToSkipBeforeFullscreenAd;
                    }

                    int.TryParse(rootNode.GetAttribute("minMemorySizeForAppodealFullscreen"), out _minMemorySizeForAppodealFullscreen);
                    SLogger.Log(SLogger.LogComponents.Ads, () => $"MinMemorySizeForAppodealFullscreen: {_minMemorySizeForAppodealFullscreen}");
                    int.TryParse(rootNode.GetAttribute("minMemorySizeForAppodealBanner"), out _minMemorySizeForAppodealBanner);
                    SLogger.Log(SLogger.LogComponents.Ads, () => $"MinMemorySizeForAppodealBanner: {_minMemorySizeForAppodealBanner}");
                    if (_minMemorySizeForAppodealFullscreen < _minMemorySizeForAppodealBanner)
                    {
                        SLogger.LogWarning(SLogger.LogComponents.Ads, () => "_minMemorySizeForAppodealFullscreen < _minMemorySizeForAppodealBanner. That's strange!");
                    }
                }

                // Each service child element is one ad entry.
                var providers = rootNode.SelectNodes("service");

                if (providers == null)
                {
                    return false;
                }

                // No service elements counts as a successful parse, but it turns ads off.
                if (providers.Count == 0)
                {
                    Enabled = false;
                    SLogger.LogWarning(SLogger.LogComponents.Ads, () => "There is no providers. Ads are disabled.");
                    return true;
                }

                var providerTypes = new Dictionary<string, AdsType>();

                // First pass: the types of all entries with the same lower-cased name are merged
                // into one flag set, so appodeal with a Banner entry and a Fullscreen entry gets
                // Banner | Fullscreen. Rewarded entries are left out while rewarded ads are
                // disabled.
                foreach (XmlElement provider in providers)
                {
                    // A missing name, weight, id or locations element makes the indexer return
                    // null, and the resulting exception fails the whole parse.
                    var name = provider.GetElementsByTagName("name")[0].InnerText.ToLower();
                    if (!providerTypes.ContainsKey(name))
                    {
                        providerTypes.Add(name, AdsType.None);
                    }
                    var type = provider.GetAttribute("type").EnumTryParse(AdsType.None);
                    if (type == AdsType.Rewarded && !_enableRewardedAds)
                    {
                        continue;
                    }
                    providerTypes[name] |= type;
                }

                // Second pass: the adapter for a name is created on that name's first usable
                // entry, and each entry's range and locations are recorded.
                foreach (XmlElement provider in providers)
                {
                    var name = provider.GetElementsByTagName("name")[0].InnerText.ToLower();

                    int weight;
                    int.TryParse(provider.GetElementsByTagName("weight")[0].InnerText, out weight);
                    var type = provider.GetAttribute("type").EnumTryParse(AdsType.None);
                    var id = provider.GetElementsByTagName("id")[0].InnerText;

                    //creating providers instances
                    if (!_adsProviders.ContainsKey(name))
                    {
                        var types = providerTypes[name];
                        // For appodeal, device memory below a threshold strips the matching types:
                        // below the fullscreen limit it removes Fullscreen and Rewarded, below the
                        // banner limit it removes Banner.
                        if (name == "appodeal")
                        {
                            if (SystemInfo.systemMemorySize < _minMemorySizeForAppodealFullscreen)
                            {
                                types &= ~(AdsType.Fullscreen | AdsType.Rewarded);
                                SLogger.Log(SLogger.LogComponents.Ads, () => "Disabled Fullscreen and Rewarded ads for Appodeal due to memory limits ");
                            }
                            if (SystemInfo.systemMemorySize < _minMemorySizeForAppodealBanner)
                            {
                                types &= ~AdsType.Banner;
                                SLogger.Log(SLogger.LogComponents.Ads, () => "Disabled Banner ads for Appodeal due to memory limits ");
                            }
                        }

                        // An entry whose name ends up with no types, or with ads off and no
                        // Rewarded, is skipped entirely. Since no adapter was stored, the name is
                        // checked again on its next entry.
                        if (types == AdsType.None)
                        {
                            SLogger.Log(SLogger.LogComponents.Ads, () => $"Skipping ad provider: {name} for {type}");
                            continue;
                        }

                        bool isRewardedEnabled = types.HasFlagFast(AdsType.Rewarded);
                        if (!Enabled && !isRewardedEnabled)
                        {
                            SLogger.Log(SLogger.LogComponents.Ads, () => $"Skipping ad provider: {name} for {type}");
                            continue;
                        }

                        var adsProvider = GetAdsProdiver(name);

                        if (adsProvider == null)
                        {
                            SLogger.Log(SLogger.LogComponents.Ads, () => $"Skipping ad provider: {name} for {type}");
                            continue;
                        }

                        _adsProviders.Add(name, adsProvider);
                        // Banner and fullscreen callbacks are wired only while ads are on, and
                        // rewarded callbacks only when the adapter carries Rewarded.
                        if (Enabled)
                        {
                            _adsProviders[name].FullscreenAdDismissed += AdsProviderOnFullscreenAdDismissed;
                            _adsProviders[name].FullscreenAdDisplayed += AdsProviderOnFullscreenAdDisplayed;
                            _adsProviders[name].FullscreenAdFailedToLoad += AdsProviderOnFullscreenAdFailedToLoad;
                            _adsProviders[name].BannerAdDisplayed += AdsProviderOnBannerAdDisplayed;
                            _adsProviders[name].BannerAdHid += AdsProviderOnBannerAdHid;
                            _adsProviders[name].BannerAdFailedToLoad += AdsProviderOnBannerAdFailedToLoad;
                            _adsProviders[name].BannerAdsReady += AdsProviderOnBannerAdsReady;
                        }
                        if (isRewardedEnabled)
                        {
                            _adsProviders[name].RewardedAdClosed += AdsProviderOnRewardedAdClosed;
                            _adsProviders[name].RewardedAdDisplayed += AdsProvidersOnRewardedAdDisplayed;
                            _adsProviders[name].RewardedAdFailedToLoad += AdsProvidersOnRewardedAdFailedToLoad;
                        }
                        _adsProviders[name].SetAdsType(types);
                        SLogger.Log(SLogger.LogComponents.Ads, () => $"Added {name} provider");
                    }

                    //creating ad containers
                    var locations = new List<LocationType>();
                    if (Enabled && type == AdsType.Fullscreen)
                    {
                        // Only for Fullscreen entries: the locations text is a list of
                        // comma-separated name:flag pairs, and a pair is kept when its flag part
                        // contains 1, so in X:1,Y:0 only X is parsed. A pair without a colon
                        // throws and fails the parse.
                        var locs = provider.GetElementsByTagName("locations")[0].InnerText.Split(new[] {','}, StringSplitOptions.RemoveEmptyEntries);
                        foreach (var location in locs)
                        {
                            var parameters = location.Split(new[] {':'}, StringSplitOptions.RemoveEmptyEntries);
                            if (parameters[1].Contains("1"))
                            {
                                locations.Add(parameters[0].EnumTryParse(LocationType.None));
                            }
                        }
                    }

                    // Entries are recorded while ads are on, and Rewarded entries always. For
                    // example, with the total at 6, weight 3 gives Start 6 and End 9, and the
                    // total becomes 10. A type other than Banner, Fullscreen or Rewarded has no
                    // total and throws.
                    if (Enabled || type == AdsType.Rewarded)
                    {
                        if (!_adConfigs.ContainsKey(type))
                        {
                            _adConfigs.Add(type, new List<AdConfig>());
                        }
                        _adConfigs[type].Add(new AdConfig(type, name, weight, _adTotalWeights[type], _adTotalWeights[type] + weight, _offsetDirection, locations, id));
                        _adTotalWeights[type] = _adTotalWeights[type] + weight + 1;
                    }

                    // Banner entries initialize the adapter with their id and position. Fullscreen
                    // and rewarded entries both set its FullscreenAdId, so a later entry for the
                    // same adapter overwrites an earlier id.
                    switch (type)
                    {
                        case AdsType.Banner:
                            if (Enabled)
                            {
                                _adsProviders[name].Initialize(id, _offsetDirection);
                            }
                            break;
                        case AdsType.Fullscreen:
                            _adsProviders[name].FullscreenAdId = id;
                            break;
                        case AdsType.Rewarded:
                            _adsProviders[name].FullscreenAdId = id;
                            break;
                    }
                }
            }
            catch (Exception exception)
            {
                // Any exception is logged with the full configuration text and reported as a
                // failed parse; adapters and entries added before the failure stay in place.
                SLogger.LogError(SLogger.LogComponents.Ads, exception.ToString());
                SLogger.LogWarning(() => configuration);
                return false;
            }
            return true;
        }

        /// <summary>
        ///     Ad Config
        /// </summary>
        private class AdConfig
        {
            /// <summary>
            /// Direction and id are kept only for ToString.
            /// </summary>
            private readonly OffsetDirection _direction;
            private readonly string _id;
            private readonly AdsType _type;

            public string AdNetworkName { get; private set; }
            public int End { get; private set; }
            public List<LocationType> Locations { get; private set; }
            /// <summary>
            /// Start and End bound this entry's range in the weight space that GetActiveNetwork
            /// draws from; Weight alone orders the fallback lists.
            /// </summary>
            public int Start { get; private set; }
            public int Weight { get; private set; }

            public AdConfig(AdsType type, string name, int weight, int start, int end, OffsetDirection direction, List<LocationType> locations, string id)
            {
                _type = type;
                AdNetworkName = name;
                Weight = weight;
                Start = start;
                End = end;
                _direction = direction;
                Locations = locations;
                _id = id;
            }

            /// <summary>
            ///     Returns a <see cref="T:System.String" /> that represents this instance.
            /// </summary>
            /// <returns>
            ///     A <see cref="T:System.String" /> that represents this instance.
            /// </returns>
            public override string ToString()
            {
                // The text depends on the type: banners show their position and id, fullscreen
                // entries show their locations, and rewarded entries show only name and id.
                switch (_type)
                {
                    case AdsType.Banner:
                        return $"{_type}|{AdNetworkName}:[Start:{Start}|End:{End}|Weight:{Weight}|Position:{_direction}|Id:{_id}]";
                    case AdsType.Fullscreen:
                        return $"{_type}|{AdNetworkName}:[Start:{Start}|End:{End}|Weight:{Weight}|Position:{_direction}|Locations:{{{string.Join(",", Locations.Select(x => x.ToString()).ToArray())}}}]";
                    case AdsType.Rewarded:
                        return $"{_type}|{AdNetworkName}|Id:{_id}";
                    default:
                        return base.ToString();
                }
            }
        }
    }
}
