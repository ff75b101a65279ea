/*
 * Runs reward-store actions and reports their outcome through events. A rewarded video listens to
 * the ads manager for the length of one ad. It succeeds only when the ad finished; otherwise it
 * fails as skipped or unavailable. Every other action type opens an external URL or a Facebook
 * feed share, and it is reported as succeeded the next time the application regains focus, without
 * checking what the user did.
 */
namespace Planet.Service.Rewards
{
    using Planet.Ads;
    using static Planet.Enums.LangResources;
    using Planet.Enums.Store;
    using Planet.Model.Store;
    using Planet.Service.Facebook;
    using Planet.Tools.Extensions;
    using System;
    using UnityEngine;
    using UnityEngine.Networking;
    using Zenjector.Interface;

    public class RewardService : IRewardService
    {
        private readonly IAdsManager _adsManager;

        private readonly IUnityEventService _applicationEventsService;

        private readonly IFacebookService _facebookService;

        /// <summary>
        /// The type reported by the next focus gain. It is set to None after being reported.
        /// </summary>
        private RewardStoreItemType _currentActionType;

        public RewardService(IUnityEventService applicationEventsService, IFacebookService facebookService, IAdsManager adsManager)
        {
            this._applicationEventsService = applicationEventsService;
            this._facebookService = facebookService;
            this._adsManager = adsManager;
        }

        public event Action<FailReason> ActionFailed;

        public event Action<RewardStoreItemType> ActionSucceeded;

        public event Action RewardedAdDisplayed;

        public void PerformAction(IRewardStoreItem item)
        {
            // Only one action is tracked at a time; a second call before focus returns overwrites
            // the type, and the focus handler stays attached only once.
            this._currentActionType = item.RewardStoreItemType;
            if (this._currentActionType != RewardStoreItemType.RewardedVideo)
            {
                this._applicationEventsService.ApplicationFocus -= this.ApplicationEventsServiceOnApplicationFocus;
                this._applicationEventsService.ApplicationFocus += this.ApplicationEventsServiceOnApplicationFocus;
            }

            switch (this._currentActionType)
            {
                case RewardStoreItemType.RewardedVideo:
                    this.PerformRewardedVideo();
                    break;
                case RewardStoreItemType.TwitterPost:
                    // The first element of the country-code pair from the system language becomes
                    // the tweet's lang parameter.
                    var countryCode = Application.systemLanguage.ToCountryCode().First;
                    var twitterText = string.Format(Store.TwitterPostText, "PlanetCraft", item.Url);
                    // The text and the language are both URL-escaped before being appended to the
                    // tweet intent query.
                    Application.OpenURL("http://twitter.com/intent/tweet?text=" + UnityWebRequest.EscapeURL(twitterText) + "&lang=" + UnityWebRequest.EscapeURL(countryCode));
                    break;
                case RewardStoreItemType.FacebookPost:
                    var fbText = string.Format(Store.FacebookPost, "PlanetCraft", "Google Play");
                    // new Uri throws if item.Url is not an absolute URI.
                    this._facebookService.FeedShare(new Uri(item.Url), fbText);
                    break;
                case RewardStoreItemType.TwitterFollow:
                case RewardStoreItemType.FacebookLike:
                case RewardStoreItemType.YoutubeSubscribe:
                case RewardStoreItemType.CommunitySiteVisit:
                    Application.OpenURL(item.Url);
                    break;
                default:
                    // None, or any type not listed above, throws.
                    throw new ArgumentOutOfRangeException();
            }
        }

        public void PerformRewardedVideo()
        {
            // The close, load-failure and display handlers are subscribed on each call. Closing or
            // failing to load removes all three.
            this._adsManager.RewardedAdClosed += this.AdsManagerOnRewardedAdClosed;
            this._adsManager.RewardedAdFailedToLoad += this.AdsManagerOnRewardedAdFailedToLoad;
            this._adsManager.RewardedAdDisplayed += this.AdsManagerOnRewardedAdDisplayed;
            this._adsManager.ShowRewardedAd();
        }

        private void AdsManagerOnRewardedAdClosed(bool finished)
        {
            // Unsubscribing all three first means the next video starts with fresh subscriptions.
            // A finished ad succeeds as RewardedVideo; an unfinished one fails as
            // RewardedAdSkipped.
            this._adsManager.RewardedAdClosed -= this.AdsManagerOnRewardedAdClosed;
            this._adsManager.RewardedAdFailedToLoad -= this.AdsManagerOnRewardedAdFailedToLoad;
            this._adsManager.RewardedAdDisplayed -= this.AdsManagerOnRewardedAdDisplayed;
            if (finished)
            {
                this.OnActionSucceeded(RewardStoreItemType.RewardedVideo);
                return;
            }

            this.OnActionFailed(FailReason.RewardedAdSkipped);
        }

        private void AdsManagerOnRewardedAdDisplayed()
        {
            // Only the display handler is removed here. The close and load-failure handlers stay
            // attached until the ad ends.
            this._adsManager.RewardedAdDisplayed -= this.AdsManagerOnRewardedAdDisplayed;
            this.OnRewardedAdDisplayed();
        }

        private void AdsManagerOnRewardedAdFailedToLoad()
        {
            // A load failure ends the attempt: all three handlers are removed and
            // RewardedAdsArentAvailable is reported.
            this._adsManager.RewardedAdClosed -= this.AdsManagerOnRewardedAdClosed;
            this._adsManager.RewardedAdFailedToLoad -= this.AdsManagerOnRewardedAdFailedToLoad;
            this._adsManager.RewardedAdDisplayed -= this.AdsManagerOnRewardedAdDisplayed;
            this.OnActionFailed(FailReason.RewardedAdsArentAvailable);
        }

        private void ApplicationEventsServiceOnApplicationFocus(bool focusState)
        {
            // Losing focus is ignored. The first time focus returns, the action counts as
            // completed and the handler detaches itself.
            if (focusState)
            {
                this._applicationEventsService.ApplicationFocus -= this.ApplicationEventsServiceOnApplicationFocus;
                this.OnActionSucceeded(this._currentActionType);
                this._currentActionType = RewardStoreItemType.None;
            }
        }

        protected virtual void OnActionFailed(FailReason failReason)
        {
            var eh = this.ActionFailed;
            eh?.Invoke(failReason);
        }

        protected virtual void OnActionSucceeded(RewardStoreItemType type)
        {
            var eh = this.ActionSucceeded;
            eh?.Invoke(type);
        }

        private void OnRewardedAdDisplayed()
        {
            var eh = this.RewardedAdDisplayed;
            eh?.Invoke();
        }

        /// <summary>
        /// Only RewardedAdsArentAvailable and RewardedAdSkipped are raised by this class.
        /// </summary>
        public enum FailReason
        {
            RewardedAdsArentAvailable,

            InternalError,

            Duplicate,

            FacebookFailed,

            RewardedAdSkipped
        }
    }
}
