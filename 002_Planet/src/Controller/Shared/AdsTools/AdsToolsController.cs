/*
 * Sits between the ads overlay view and the ads manager. It re-raises the manager's banner
 * displayed, failed and hidden notifications, hiding the view's background when a banner shows and
 * showing it when loading fails. It also re-raises the view's clicks and dead-area changes as its
 * own events. SetAllowedAdsTypes strips banner and fullscreen ads for accounts that bought ad
 * removal before passing types to the manager. Offset and dead area are cached, so repeating the
 * same value raises no event.
 */
using System;
using Planet.Ads;
using Planet.Enums;
using Planet.Model.Options;
using Planet.Service.Configuration;
using Planet.Tools.Map;
using Planet.View.Shared.AdsTools;
using UnityEngine;

namespace Planet.Controller.Shared.AdsTools
{
	internal sealed class AdsToolsController : ViewController, IAdsToolsController
	{
		private readonly IAccount _account;
		private readonly IAdsManager _adsManager;
		private readonly IConfigurationService _configurationService;
		private readonly IAdsToolsView _view;

		/// <summary>
		/// Last offset given to SetBackgroundSize; it starts at 0, so a first call with 0 changes
		/// nothing.
		/// </summary>
		private int _offset;
		/// <summary>
		/// Holds the request before filtering, so the equality check compares requests, not what
		/// the manager received.
		/// </summary>
		private AdsType _allowedAdsTypes;

		public event Action<bool, OffsetDirection> BackgroundStateChanged;
		public event Action<Vector2i> BannerAdDisplayed;
		public event Action BannerAdFailedToLoad;
		public event Action BannerAdHid;
		public event Action Clicked;
		public event Action DeadAreaChanged;

		public AdsToolsController(IAdsToolsView view, IAccount account, IAdsManager adsManager, IConfigurationService configurationService) : base(view)
		{
			_view = view;
			_account = account;
			// The overlay is shown at construction, before the view and manager handlers are
			// attached.
			ShowView();
			_view.Clicked += ViewOnClicked;
			_view.DeadAreaChanged += ViewOnDeadAreaChanged;
			_adsManager = adsManager;
			_configurationService = configurationService;
			_adsManager.BannerAdFailedToLoad += AdsManagerOnBannerAdFailedToLoad;
			_adsManager.BannerAdDisplayed += AdsManagerOnBannerAdDisplayed;
			_adsManager.BannerAdHid += AdsManagerOnBannerAdHid;
		}

		public bool AdsAvailable
		{
			// True if either banner or fullscreen ads are enabled with a started session.
			get { return _adsManager.IsEnabledAndSessionStarted(AdsType.Banner) || _adsManager.IsEnabledAndSessionStarted(AdsType.Fullscreen); }
		}

		public bool BannerAdsEnabled
		{
			// Needs the banner type enabled with a started session and the manager reporting that
			// a banner will be shown.
			get { return _adsManager.IsEnabledAndSessionStarted(AdsType.Banner) && _adsManager.BannerAdWillBeShown; }
		}

		public Planet.Tools.Couple<int, OffsetDirection> BannerConfiguration
		{
			get { return _adsManager.BannerConfiguration; }
		}

		public Rect DeadArea { get; private set; }

		public bool SkipDisplayingFullscreenAd
		{
			get { return _adsManager.SkipDisplayingFullscreenAd; }
			set { _adsManager.SkipDisplayingFullscreenAd = value; }
		}

		public void HideBanner()
		{
			_adsManager.HideBannerAds();
		}

		public void HideCloseButton()
		{
			// The close button is never touched when the configuration turns off remove-ads;
			// ShowCloseButton has the same check.
			if (!_configurationService.Configuration.ShowRemoveAds)
			{
				return;
			}

			_view.HideCloseButton();
		}

		public void SetAllowedAdsTypes(AdsType allowedAdsTypes)
		{
			// The remove-ads check below runs only when the request changes, so a purchase is
			// applied on the next different request.
			if (allowedAdsTypes == _allowedAdsTypes)
			{
				return;
			}

			_allowedAdsTypes = allowedAdsTypes;

			if (_account.RemoveAdsPurchased)
			{
				// Clears both ad flags and keeps any others, e.g. Banner|Fullscreen becomes no
				// types.
				allowedAdsTypes = allowedAdsTypes & ~(AdsType.Banner | AdsType.Fullscreen);
			}

			_adsManager.SetEnabledAdsTypes(allowedAdsTypes);
		}

		public bool IsEnabled(AdsType type)
		{
			return _adsManager.IsEnabledAndSessionStarted(type);
		}

		public void SetBackgroundSize(int offset, OffsetDirection offsetDirection = OffsetDirection.None)
		{
			// Only the offset is compared, so a new direction with the same offset is ignored.
			if (_offset == offset)
			{
				return;
			}

			_offset = offset;
			_view.SetBackgroundSize(offset, offsetDirection);
			// Reports enabled when the offset is positive; the direction comes from the manager's
			// banner configuration, not from the offsetDirection argument, and is None when there
			// is no configuration.
			OnBackgroundStateChanged(offset > 0, BannerConfiguration == null ? OffsetDirection.None : BannerConfiguration.Second);
		}

		public void ShowBanner()
		{
			// Banners are requested only for a logged-in account.
			if (_account.IsLoggedIn)
			{
				_adsManager.ShowBannerAd(LocationType.None);
			}
		}

		public void ShowCloseButton(Vector2i screenPosition)
		{
			if (!_configurationService.Configuration.ShowRemoveAds || !_account.IsLoggedIn)
			{
				return;
			}

			_view.ShowCloseButton(screenPosition);
		}

		/// <summary>
		/// Does not call the base Close; it hides the close button and sets the offset to 0, which
		/// raises BackgroundStateChanged(false, …) only if an offset was set.
		/// </summary>
		public override void Close(bool forcibly = false)
		{
			HideCloseButton();
			SetBackgroundSize(0);
		}

		private void AdsManagerOnBannerAdDisplayed(Vector2i closeButtonCoordinates)
		{
			_view.HideBackground();
			OnBannerAdDisplayed(closeButtonCoordinates);
		}

		private void AdsManagerOnBannerAdFailedToLoad()
		{
			_view.ShowBackground();
			OnBannerAdFailedToLoad();
		}

		private void AdsManagerOnBannerAdHid()
		{
			OnBannerAdHid();
		}

		private void ViewOnClicked()
		{
			OnClicked();
		}

		private void ViewOnDeadAreaChanged(Rect rect)
		{
			// An unchanged rect raises no DeadAreaChanged.
			if (DeadArea == rect)
			{
				return;
			}

			DeadArea = rect;
			OnDeadAreaChanged();
		}

		private void OnBackgroundStateChanged(bool isEnabled, OffsetDirection offsetDirection)
		{
			Action<bool, OffsetDirection> handler = BackgroundStateChanged;
			if (handler != null)
			{
				handler(isEnabled, offsetDirection);
			}
		}

		private void OnBannerAdDisplayed(Vector2i closeButtonCoordinates)
		{
			Action<Vector2i> handler = BannerAdDisplayed;
			if (handler != null)
			{
				handler(closeButtonCoordinates);
			}
		}

		private void OnBannerAdFailedToLoad()
		{
			Action handler = BannerAdFailedToLoad;
			if (handler != null)
			{
				handler();
			}
		}

		private void OnBannerAdHid()
		{
			Action handler = BannerAdHid;
			if (handler != null)
			{
				handler();
			}
		}

		private void OnClicked()
		{
			Action handler = Clicked;
			if (handler != null)
			{
				handler();
			}
		}

		private void OnDeadAreaChanged()
		{
			Action handler = DeadAreaChanged;
			if (handler != null)
			{
				handler();
			}
		}
	}
}
