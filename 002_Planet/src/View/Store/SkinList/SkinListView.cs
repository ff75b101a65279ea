/*
 * Store screen listing the skins of a pack in a horizontal scroll view, with a drop-down for
 * choosing a pack and a coin counter. A Buy button is priced for the whole pack and shows the
 * percentage saved against the summed item costs. Update lays out the given items, marks the
 * current skin and centres the scroll view on it, and SetToCurrent repeats the centring whenever
 * the list background changes until Close clears that callback. Every button, background click and
 * drop-down choice first closes the drop-down. Drop-down choices and coin clicks are forwarded
 * through DropDownItemClicked and MoreCoinsButtonClicked.
 */
using Planet.Enums.View;
using Planet.Model.Store;
using Planet.Tools.Extensions;
using Planet.Tools.NGUIExtensions;
using Planet.View.Shared;
using Planet.View.Shared.DropDown;
using Planet.View.Shared.DropDown.DropDownItem;
using Planet.View.Shared.PlayerIcon;
using Planet.View.Store.SkinList.SkinListDropDown;
using Planet.View.Store.SkinList.SkinListItem;
using Planet.View.UIRootInheritor;
using System;
using System.Collections.Generic;
using static Planet.Enums.LangResources.Common;
using Planet.Enums;
using Planet.Service.Localization;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;
using Zenjector.Module;

namespace Planet.View.Store.SkinList
{
    internal class SkinListView : StoreViewBase, ISkinListView
    {
        public event Action<IProductStoreItem> DropDownItemClicked;

        public event Action MoreCoinsButtonClicked;

        /// <summary>
        /// Set once in the constructor: DropDownTransform to the drop-down's item container, and
        /// ItemsTransform to the scroll view's object.
        /// </summary>
        public ITransform DropDownTransform { get; }
        public ITransform ItemsTransform { get; }

        [Specify("BackButton/Icon")]
        private UISprite _backButtonIcon;
        [Specify]
        private UISprite _background;
        [Specify("Header/Coins/Background/CountLabel")]
        private UILabel _coinsLabel;
        [Specify("Header/DropDown", CreateIfMissing = true)]
        private SkinListDropDown.SkinListDropDown _dropDown;
        [Specify("Header/Label")]
        private UILabel _label;
        [Specify("ListBackground")]
        private UISprite _listBackground;
        [Specify("Header/Coins")]
        private UIButtonAdv _moreCoinsButton;
        [Specify("BuyButton/Price/SaveAmount")]
        private GameObject _saveAmountGO;
        [Specify("ListBackground/Items")]
        private UIScrollView _uiScrollView;
        /// <summary>
        /// Widget of the item that matched the current skin in the last Update, or null when none
        /// matched.
        /// </summary>
        private UIWidget _selectedItem;
        /// <summary>
        /// Kept from the last Update, so SetSelectedItem needs Update to have run first.
        /// </summary>
        private List<ISkinListItem> _skinListItems;

        public SkinListView([Resource("Prefabs/View/Store/SkinList/SkinList", ScenePath = "UIRoot/Shared")] TestableGameObject obj,
            IUIRootInheritor uiRootInheritor,
            ILocalizationService localizationService)
            : base(obj, localizationService)
        {

            _coinsLabel.text = string.Empty;

            // Moves the screen 200 units forward on z.
            obj.Transform.LocalPosition = Vector3.forward * 200f;

            _background.SetAnchor(uiRootInheritor.Transform);


            // Without the store, the coins button and drop-down are disabled, and the coins button
            // gets no click handler.
            if (PlatformDependentConstants.StoreEnabled)
            {
                _moreCoinsButton.Clicked += MoreCoinsButtonOnClicked;
            }
            else
            {
                _moreCoinsButton.Enabled = false;
                _dropDown.Enabled = false;
            }

            DropDownTransform = _dropDown.ItemsTransform;
            ItemsTransform = new UnityTransform(_uiScrollView.gameObject);

            // Clicks on either background close an open drop-down.
            UIEventListener.Get(_background.gameObject).onClick += delegate { _dropDown.Close(); };
            UIEventListener.Get(_listBackground.gameObject).onClick += delegate { _dropDown.Close(); };

            // Recentres on the selected skin whenever the list background widget changes.
            _listBackground.onChange += SetToCurrent;

            _dropDown.Clicked += DropDownOnClicked;
            // The drop-down starts closed.
            _dropDown.Close();

            ChangeInterfaceDesign();
        }

        public void DisableMoreCoinsButton()
        {
            _moreCoinsButton.Background.enabled = false;
        }

        public void EnableRegistrationMode(bool state = true)
        {
            // Returns early, so it cannot re-enable the controls that the constructor disabled
            // when the store is off.
            if (!PlatformDependentConstants.StoreEnabled)
            {
                return;
            }

            _moreCoinsButton.Enabled = !state;
            _dropDown.Enabled = !state;
        }

        public void SetBackButtonLabelText(string text, bool showLabel)
        {
            // Either the text label or the icon is shown, never both.
            BackButton.Label.enabled = showLabel;
            _backButtonIcon.enabled = !showLabel;

            BackButton.Label.text = text;
        }

        public void SetDropDownListItems(List<IDropDownItem<IProductStoreItem>> list)
        {
            _dropDown.Initialize(list, UIPopupList.Position.Below);
        }

        public void SetSelectedItem(IProductStoreItem item)
        {
            foreach (var skinListItem in _skinListItems)
            {
                // Matches on Model.Id, while Update matches Model.ProductId against the current
                // skin id.
                skinListItem.Selected = skinListItem.Model.Id == item.Id;
            }
        }

        public void Update(long coins, IProductStoreItem skinPack,
            List<ISkinListItem> skinListItems, long currentSkinId, bool reset = false)
        {
            _coinsLabel.text = coins.ToString();

            ISkinListItem lastItem = null;
            _skinListItems = skinListItems;
            _selectedItem = null;
            long costsSum = 0;

            foreach (var skinListItem in _skinListItems)
            {
                // Items with no cost add 0 to the sum used for the save percentage.
                costsSum += skinListItem.Model.Cost ?? 0;

                if (lastItem != null)
                {
                    // Each item is placed to the right of the previous one, offset by 1.1 times
                    // that item's width, so a 100-wide item puts the next one 110 to its right.
                    skinListItem.SetAfter(SetAfterDirection.Right, lastItem, lastItem.Widget.width*1.1f);
                }

                skinListItem.Selected = skinListItem.Model.ProductId == currentSkinId;

                if (skinListItem.Selected)
                {
                    _selectedItem = skinListItem.Widget;
                }

                // Clicks on a skin only close the drop-down in this class.
                skinListItem.Clicked += SkinListItemOnClicked;
                skinListItem.SetAnimationState(true);

                lastItem = skinListItem;
            }

            _uiScrollView.RestrictWithinBounds(false);

            _dropDown.Update(skinPack);

            PriceLabel.text = skinPack.PriceString;

            // Rounds up the share of the summed item costs that the pack saves, as a percentage: a
            // pack costing 300 for items summing to 400 gives ceil((1 − 0.75) × 100) = 25.
            var saveAmount = Mathf.CeilToInt((1f - (((float)skinPack.Cost.GetValueOrDefault()) / (float)costsSum)) * 100);
            SetSaveAmount(saveAmount);

            // Receives true only while the pack is not purchased.
            SetBuyButtonState(!skinPack.Purchased);

            SetToCurrent();

            // When a skin is selected, SetToCurrent has already centred on it; otherwise a
            // requested reset returns the scroll view to its start.
            if (_selectedItem == null && reset)
            {
                Reset();
            }

            // Runs last so the localized font reaches the labels of the items just laid out.
            _uiScrollView.transform.ChangeLabelFont(LocalizationService.LabelFont);
        }

        public override void HideSpinner()
        {
            // The save-amount object is shown again when the spinner hides, and hidden while the
            // spinner shows.
            _saveAmountGO.SetActive(true);
            base.HideSpinner();
        }

        public override void ShowSpinner()
        {
            _saveAmountGO.SetActive(false);
            base.ShowSpinner();
        }

        public override void Close()
        {
            // Assigning null drops every onChange handler, which stops SetToCurrent from running
            // after the screen closes.
            _listBackground.onChange = null;
            base.Close();
        }

        private void DropDownOnClicked(IProductStoreItem productStoreItem)
        {
            _dropDown.Close();
            OnClicked(productStoreItem);
        }

        private void MoreCoinsButtonOnClicked()
        {
            _dropDown.Close();
            OnMoreCoinsButtonClicked();
        }

        private void SkinListItemOnClicked()
        {
            _dropDown.Close();
        }

        protected override void BackButtonOnClicked()
        {
            _dropDown.Close();
            base.BackButtonOnClicked();
        }

        protected override void BuyButtonOnClicked()
        {
            _dropDown.Close();
            base.BuyButtonOnClicked();
        }

        protected override void UpdateLocalization()
        {
            _label.text = LangResources.Common.Skin;
            BuyButton.Label.text = LangResources.Store.BuySkinPack;
        }

        private void ChangeInterfaceDesign()
        {
            // Only the alternative design recolours the list frame to RGB 109, 129, 144 and the
            // header label's parent sprite to white.
            if (!Constants.IsAlternativeDesign)
            {
                return;
            }

            _uiScrollView.transform.parent.GetComponent<UISprite>().color = new Color32(109, 129, 144, 255);
            _label.cachedTransform.parent.GetComponent<UISprite>().color = Color.white;
        }

        private void OnClicked(IProductStoreItem productStoreItem)
        {
            DropDownItemClicked?.Invoke(productStoreItem);
        }

        private void OnMoreCoinsButtonClicked()
        {
            MoreCoinsButtonClicked?.Invoke();
        }

        private void Reset()
        {
            _uiScrollView.ResetPosition();
        }

        private void SetToCurrent()
        {
            // There is nothing to centre when no item matched the current skin in the last Update.
            if (_selectedItem == null)
            {
                return;
            }

            _uiScrollView.CenterDelayed(_selectedItem, true, true);
        }
    }
}
