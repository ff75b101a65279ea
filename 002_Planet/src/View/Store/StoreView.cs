/*
 * Store window built on StoreViewBase, holding the item grid, a coins counter with a button for
 * getting more coins, and a bottom panel with buy and back buttons. SetStoreMode chooses which of
 * these are active for the product, free-coins or in-app mode. Update then refreshes the coins
 * text, bottom-panel layout, grid and scroll position, and the buy-pack price and savings.
 * _coinsStoreEnabled tracks whether the coins button's click handler is subscribed, and
 * SetMoreCoinsButtonState keeps the two in step.
 */
using System;
using Planet.Enums;
using Planet.Enums.View.Store;
using Planet.Service.Localization;
using Planet.Tools;
using Planet.Tools.Extensions;
using Planet.Tools.NGUIExtensions;
using Planet.View.UIRootInheritor;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;
using AnchorRelative = Planet.Tools.NGUIExtensions.NGUIExtensions.AnchorRelative;

namespace Planet.View.Store
{
	internal class StoreView : StoreViewBase, IStoreView
    {
	    [field: Specify("TopPanel/Header")]
	    public UIWidget HeaderWidget { get; }

		[Specify]
        private UISprite _background;

		/// <summary>
		/// These overrides replace the base paths, which lack the TopPanel and BottomPanel
		/// prefixes, to match this prefab's layout.
		/// </summary>
		[Specify("TopPanel/Header/Coins/Background/CountLabel")]
		protected override TweenScale TweenScale { get; set; }

		[Specify("BottomPanel/BackButton")]
		protected override UIButtonAdv BackButton { get; set; }

		[Specify("BottomPanel/BuyButton")]
		protected override UIButtonAdv BuyButton { get; set; }

		[Specify("BottomPanel/BuyButton/Price/Label")]
		protected override UILabel PriceLabel { get; set; }

		[Specify("BottomPanel/BuyButton/Price/SaveAmount/Label")]
		protected override UILabel SaveAmountLabel { get; set; }

		[Specify("BottomPanel")]
		private UIPanel _bottomPanel;

		[Specify("TopPanel/Header/Coins/Background/CountLabel")]
        private UILabel _coinsLabel;

        [Specify("Items/Grid")]
        private UIGrid _grid;

        [Specify("TopPanel/Header/Label")]
        private UILabel _label;

        [Specify("TopPanel/Header/Coins")]
        private UIButtonAdv _moreCoinsButton;

        [Specify("BottomPanel/RemoveAdsLabel")]
        private UILabel _removeAdsLabel;

		[Specify("Items")]
		private UIScrollView _scrollView;

		/// <summary>
		/// True while MoreCoinsButtonOnClicked is subscribed to the coins button; the constructor
		/// sets both together.
		/// </summary>
		private bool _coinsStoreEnabled;

        private ITransform _rewardItemsTransform;

        private ITransform _storeItemsTransform;

        private StoreType _storeType;

        public event Action MoreCoinsButtonClicked;

		/// <summary>
		/// Both transforms are wrapped once on first access and reused afterwards; reward items sit
		/// under the scroll view, regular items under the grid.
		/// </summary>
		public ITransform RewardStoreItemsTransform { get { return _rewardItemsTransform ?? (_rewardItemsTransform = new UnityTransform(_scrollView.gameObject)); } }

        public ITransform StoreItemsTransform { get { return _storeItemsTransform ?? (_storeItemsTransform = new UnityTransform(_grid.gameObject)); } }

		/// <summary>
		/// Mirrors the vertical scroll bar value, so callers can save and restore the scroll
		/// position.
		/// </summary>
		public float ScrollPosition
        {
            get { return _scrollView.verticalScrollBar.value; }
            set { _scrollView.verticalScrollBar.value = value; }
        }

		public StoreView([Zenjector.Module.Resource("Prefabs/View/Store/Store", ScenePath = "UIRoot/Shared")]TestableGameObject obj, IUIRootInheritor uiRootInheritor, ILocalizationService localizationService) : base(obj, localizationService)
        {
            // Pushes the whole store forward along z by 200 in local space.
            obj.Transform.LocalPosition = Vector3.forward * 200;

			if (DeviceInfo.IsStandalone)
			{
				_label.SetLocalScale(0.75f);
				_moreCoinsButton.SetLocalScale(0.75f);
			}

			// The background is anchored to the UI root's transform.
			_background.SetAnchor(uiRootInheritor.Transform);

            _coinsStoreEnabled = true;

            _moreCoinsButton.Clicked += MoreCoinsButtonOnClicked;

            ChangeInterfaceDesign();
        }

		public void SetMoreCoinsButtonState(bool isEnabled)
        {
            // Returning early on an unchanged state keeps the handler from being added twice, or
            // removed when it was never added.
            if (_coinsStoreEnabled == isEnabled)
                return;

            _coinsStoreEnabled = isEnabled;
            _moreCoinsButton.Background.enabled = isEnabled;

            if (isEnabled)
            {
                _moreCoinsButton.Clicked += MoreCoinsButtonOnClicked;
            }
            else
            {
                _moreCoinsButton.Clicked -= MoreCoinsButtonOnClicked;
            }
        }

		public void SetScrollViewTopAnchor(UIWidget widget)
        {
            // A null widget anchors the scroll view's top back to the header.
            _scrollView.panel.topAnchor.target = widget == null ? HeaderWidget.cachedTransform : widget.cachedTransform;
            _scrollView.panel.ResetAndUpdateAnchors();
        }

        public void SetStoreMode(StoreType storeType)
        {
            _storeType = storeType;
            _grid.enabled = true;
            // The coins background is turned off for every mode and turned back on only in Product
            // mode while the coins store is enabled.
            _moreCoinsButton.Background.enabled = false;
            switch (storeType)
            {
                case StoreType.Product:
                    if (!_coinsStoreEnabled)
                        break;

                    _moreCoinsButton.Background.enabled = true;
                    break;
                case StoreType.FreeCoins:
                    // Free-coins mode disables the grid, and Update skips repositioning it in that
                    // mode.
                    _grid.enabled = false;
                    break;
                case StoreType.InAppPurchase:
                    break;
                default:
                    throw new ArgumentOutOfRangeException("storeType");
            }
        }

		/// <summary>
		/// A null showRemoveAdsWithAnyPurchaseLabel leaves the bottom panel as it is; otherwise its
		/// top edge is anchored to the remove-ads label when that is shown, else to the save-amount
		/// label if there is a pack cost, else to the back button.
		/// </summary>
		public void Update(long coins, bool? showRemoveAdsWithAnyPurchaseLabel, bool resetPosition, long? packCost, long? packSeparateCost)
		{
			if (showRemoveAdsWithAnyPurchaseLabel.HasValue)
			{
				if (showRemoveAdsWithAnyPurchaseLabel.Value)
				{
					_removeAdsLabel.enabled = true;
					_bottomPanel.topAnchor.target = _removeAdsLabel.transform;
				}
				else
				{
					_removeAdsLabel.enabled = false;
					if (packCost.HasValue)
					{
						_bottomPanel.topAnchor.target = SaveAmountLabel.cachedTransform;
					}
					else
					{
						_bottomPanel.topAnchor.target = BackButton.transform;
					}
				}

				_bottomPanel.ResetAndUpdateAnchors();
			}

			_coinsLabel.text = coins.ToString();

			if (_storeType != StoreType.FreeCoins)
			{
				_grid.Reposition();
			}

			if (resetPosition)
			{
				_scrollView.ResetPosition();
			}

			// The buy button is enabled exactly when a pack cost is given.
			SetBuyButtonState(packCost.HasValue);
			int saveAmount = 0;

			if (packCost.HasValue)
			{
				PriceLabel.text = packCost.Value.ToString();
				// Savings percentage of the pack cost against buying separately, rounded up, e.g.
				// 75 and 100 give (1 - 0.75) * 100 = 25, and 80 and 130 give about 38.46, rounded
				// up to 39.
				saveAmount = MathU.CeilToInt((1 - packCost.Value / (float)packSeparateCost.GetValueOrDefault()) * 100);
			}

			// Without a pack cost saveAmount stays 0, which hides the savings badge.
			SetSaveAmount(saveAmount);
		}

		protected override void UpdateLocalization()
		{
			_label.text = Planet.Enums.LangResources.Store.Name;
			_removeAdsLabel.text = Planet.Enums.LangResources.Store.RemoveAdsMessage;
			BuyButton.Label.text = Planet.Enums.LangResources.Store.BuyPack;
		}

		private void MoreCoinsButtonOnClicked()
        {
            OnMoreCoinsButtonClicked();
        }

        private void ChangeInterfaceDesign()
        {
            // Only the alternative design changes anything: it turns the sprite on the header
            // label's parent white.
            if (!Constants.IsAlternativeDesign)
                return;

            _label.transform.parent.GetComponent<UISprite>().color = Color.white;
        }

        private void OnMoreCoinsButtonClicked()
        {
            if (MoreCoinsButtonClicked != null)
                MoreCoinsButtonClicked();
        }
	}
}
