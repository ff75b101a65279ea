/*
 * Contract for in-map ads: showing and hiding banners and a close button, a background sized by an
 * offset and direction, a dead screen rectangle, and per-type enabling through an AdsType value.
 * Its events report a banner shown at a screen position, a banner load failure, a banner hidden,
 * clicks, background state changes and dead area changes.
 */
using System;
using System.Collections.Generic;
using Zenjector.Interface;
using Planet.Enums;
using Planet.Ads;
using Planet.Tools;
using Planet.Tools.Map;
using UnityEngine;

namespace Planet.Controller.Shared.AdsTools
{
	/// <summary>
	/// Controller for ads in map
	/// </summary>
	public interface IAdsToolsController : IReleasable, IViewController
	{
		event Action<bool, OffsetDirection> BackgroundStateChanged;
		event Action<Vector2i> BannerAdDisplayed;
		event Action BannerAdFailedToLoad;
		event Action BannerAdHid;
		event Action Clicked;
		event Action DeadAreaChanged;

		bool AdsAvailable { get; }
		bool BannerAdsEnabled { get; }
		Couple<int, OffsetDirection> BannerConfiguration { get; }
		Rect DeadArea { get; }
		bool SkipDisplayingFullscreenAd { get; set; }

		void HideBanner();
		void HideCloseButton();
		void SetAllowedAdsTypes(AdsType allowedAdsTypes);
		bool IsEnabled(AdsType type);
		void SetBackgroundSize(int offset, OffsetDirection offsetDirection = OffsetDirection.None);
		void ShowBanner();
		void ShowCloseButton(Vector2i screenPosition);
	}
	/// <summary>
	/// Ad formats, kept apart from the AdsType used by SetAllowedAdsTypes and IsEnabled.
	/// </summary>
	public enum AdType
	{
		Rewarded,
		Interstitial,
		Banner,
		NonSkippableVideo
	}
}
