/*
 * Runs the skin store screen: a drop-down of skin packs, a grid of the chosen pack's skins, a
 * buy-pack button and a more-coins button. Showing a pack rebuilds the drop-down. A coroutine then
 * fills the grid from pooled items and records the pack in _lastSkinPack, which account, purchase
 * and shop updates later redraw. Clicking an owned skin selects it, while an unowned one opens the
 * buy-skin dialog, whose positive answer starts a purchase through the base class. Leaving raises
 * Closed with whether more coins were asked for and the product of any pending purchase.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Planet.Controller.Audio;
using Planet.Controller.Shared.AdsTools;
using Planet.Controller.Shared.Spinner;
using Planet.Controller.Store.BuySkinItemWindow;
using Planet.Controller.Store.BuyStoreItemWindow;
using Planet.Enums;
using Planet.Enums.Store;
using Planet.Enums.View;
using Planet.Model;
using Planet.Model.Options;
using Planet.Model.Store;
using Planet.Service.Localization;
using Planet.Service.ModalWindowsService;
using Planet.Service.Network;
using Planet.Service.Options;
using Planet.Service.Skin;
using Planet.Service.Store;
using Planet.Tools;
using Planet.Tools.Engine.CoroutineExecutor;
using Planet.View;
using Planet.View.Factory;
using Planet.View.Factory.SkinItemFactory;
using Planet.View.Shared.DropDown.DropDownItem;
using Planet.View.Store.SkinList;
using Planet.View.Store.SkinList.SkinListDropDown.SkinListDropDownItem;
using Planet.View.Store.SkinList.SkinListItem;
using UnityEngine;
using Zenject;

namespace Planet.Controller.Store.SkinList
{
    internal class SkinListController : StoreControllerBase, ISkinListController
    {
        /// <summary>
        /// During a full rebuild, UpdateViewCoroutine yields one frame after every fifth skin item.
        /// With 12 skins it pauses after items 0, 5 and 10.
        /// </summary>
        private const int CoroutineCyclePeriod = 5;
        public bool IsAvailable
        {
            get
            {
                // The store counts as available only while the process action service reports
                // being online.
                return ProcessActionService.Value.IsOnline;
            }
        }

        /// <summary>
        /// Raised from GoBack with the coins flag and the product of the pending purchase, or null
        /// when nothing is pending.
        /// </summary>
        public event Action<bool, IProductStoreItem> Closed;
        private readonly ISkinListView _view;
        /// <summary>
        /// Set by NeedMoreCoins and cleared each time a pack is shown. Passed on through Closed.
        /// </summary>
        private bool _coinsClicked;
        private readonly IPoolableFactory<ISkinListDropDownItem> _skinListDropDownItemFactory;
        private readonly ISkinItemFactory _skinListItemFactory;
        /// <summary>
        /// The pack whose skins are on screen. It is set at the end of UpdateViewCoroutine and
        /// reused by the account, purchase, shop and buy-pack handlers to redraw the same pack.
        /// </summary>
        private IProductStoreItem _lastSkinPack;
        /// <summary>
        /// Kept so UpdateShopContents can show the pack again in the same mode.
        /// </summary>
        private bool _showMoreCoinsButton;

        public SkinListController(ISkinListView view,
            LazyInject<IProcessActionService> processActionService,
            IViewStack viewStack,
            IAccount account,
            IStoreService storeService,
            IPoolableFactory<ISkinListDropDownItem> skinListDropDownItemFactory,
            ISkinItemFactory skinListItemFactory,
            LazyInject<IBuySkinItemWindowController> buySkinItemWindowController,
            ISpinnerController spinnerController,
            IWindowsService windowsService,
            LazyInject<IBuyStoreItemWindowController> buyStoreItemWindowController, 
            IOptionsService optionsService,
            ISkinService skinService,
            ILocalizationService localizationService,
            IAdsToolsController adsToolsController,
            ICoroutineExecutor coroutineExecutor,
            IAudioController audioController
            )
            : base(viewStack, adsToolsController, view, buyStoreItemWindowController, storeService, account,
                spinnerController, windowsService, buySkinItemWindowController, skinService, optionsService, coroutineExecutor, processActionService,
                audioController)
        {
            _view = view;
            _skinListDropDownItemFactory = skinListDropDownItemFactory;
            _skinListItemFactory = skinListItemFactory;

            // These subscriptions are made once here and are not removed anywhere in this class.
            Account.Updated += AccountOnUpdated;
            _view.MoreCoinsButtonClicked += ViewOnMoreCoinsButtonClicked;
            _view.DropDownItemClicked += ViewOnDropDownItemClicked;
            StoreService.PurchaseSuccess += StoreServiceOnPurchaseSuccess;
            localizationService.LocalizationChanged += LocalizationServiceOnLocalizationChanged;
        }

        public override void ShowView(bool nonStackable)
        {
            base.ShowView(nonStackable);
            // A shop refresh that arrived while the screen was hidden is applied now.
            if (IsNeedToUpdateShopContents)
            {
                UpdateShopContents();
            }
        }

        public void Show(bool showMoreCoinsButton = true)
        {
            // If the skin service is not initialized, the pack is null and UpdateView draws
            // nothing.
            var selectedSkinPack = SkinService.IsInitialized ? SkinService.GetSkinPackBySkinProductId(OptionsService.Options.Skin) : null;
            ShowSkinPack(selectedSkinPack, showMoreCoinsButton);
            // Runs after ShowSkinPack, which resets the back button label, so the text and flag
            // set here are the ones left in place.
            _view.SetBackButtonLabelText(LangResources.Common.Done, !showMoreCoinsButton);
        }

        public void ShowAndBuyItem(IProductStoreItem productStoreItem)
        {
            // Null means there is nothing to buy, so the screen just opens on the current skin.
            if (productStoreItem == null)
            {
                Show();
                return;
            }
            IProductStoreItem skinPack;
            switch (productStoreItem.Type)
            {
                case ClientProductType.Pack:
                    // A pack opens the buy-pack dialog right away, and the screen then shows that
                    // pack behind it.
                    skinPack = productStoreItem;
                    ShowBuyPackWindow(skinPack);
                    break;
                case ClientProductType.Skin:
                    // For a skin, its pack is looked up for display. ProcessSkinItem then either
                    // selects the skin if it is owned or opens the buy-skin dialog.
                    skinPack = SkinService.IsInitialized ? SkinService.GetSkinPackBySkinProductId(productStoreItem.ProductId) : null;
                    ProcessSkinItem(productStoreItem, SkinService.GetSkinTextureBySkinProductId(productStoreItem.ProductId));
                    break;
                default:
                    SLogger.LogError(SLogger.LogComponents.Store, "Provided purchase isn't skinpack or skin!");
                    Show();
                    return;
            }
            // Runs for both the pack and the skin case. ShowSkinPack also resets the shop id and
            // the coins flag.
            ShowSkinPack(skinPack, true);
        }

        public void ShowSkinPack(IProductStoreItem skinPack, bool showMoreCoinsButton)
        {
            ShowView();
            // Shop 0 becomes the shop whose data reply makes the base class refresh the contents.
            CurrentShopId = 0;
            _coinsClicked = false;
            _showMoreCoinsButton = showMoreCoinsButton;
            // Without the more-coins button, the screen runs in registration mode and always opens
            // the default pack, ignoring the argument.
            if (!_showMoreCoinsButton)
            {
                skinPack = StoreService.DefaultSkinPack;
            }
            _view.EnableRegistrationMode(!_showMoreCoinsButton);
            if (!StoreService.CoinsStoreIsReady)
            {
                _view.DisableMoreCoinsButton();
            }
            // Rebuilt on every show so the purchased counts are current.
            InitializeDropDown();
            UpdateView(skinPack, true);
            _view.SetBackButtonLabelText(string.Empty, false);
        }

        private void AccountOnUpdated()
        {
            // Updates are skipped while the screen is hidden.
            if (View.IsShown)
            {
                // Fills _lastSkinPack from the current skin if nothing has been shown yet, then
                // redraws it without a reset.
                UpdateLastSkinPack();
                UpdateView(_lastSkinPack);
            }
        }

        protected override void BuySkinItemWindowControllerOnClosed(WindowButtonType windowButtonType)
        {
            // The handler is subscribed again each time the dialog opens, so it removes itself
            // here to fire once per dialog.
            BuySkinItemWindowController.Value.Closed -= BuySkinItemWindowControllerOnClosed;
            foreach (var skinListItem in _skinListItemFactory)
            {
                skinListItem.SetAnimationState(true);
            }
            switch (windowButtonType)
            {
                case WindowButtonType.Positive:
                    var model = BuySkinItemWindowController.Value.Model;
                    // Recorded before Purchase so the failure and shop-data handlers know which
                    // product and amount are pending.
                    CurrentProductPurchaseData = new Couple<IProductStoreItem, int>(model, 1);
                    Purchase(model);
                    break;
                case WindowButtonType.Negative:
                    break;
                default:
                    // Any other button value throws.
                    throw new ArgumentOutOfRangeException("windowButtonType", windowButtonType, null);
            }
        }

        private void LocalizationServiceOnLocalizationChanged()
        {
            // The drop-down items are built again for the new language.
            InitializeDropDown();
        }

        private void StoreServiceOnPurchaseSuccess(IProductStoreItem productStoreItem)
        {
            // Closes the spinner shown by Purchase.
            SpinnerController.Close();
            if (productStoreItem.Type == ClientProductType.Skin)
            {
                // A bought skin becomes the selection, which Close later sends to the account.
                SelectedSkinId = productStoreItem.ProductId;
            }
            InitializeDropDown();
            // The drop-down is rebuilt for the new purchased counts, then the current pack is
            // redrawn in place.
            UpdateView(_lastSkinPack, false);
        }

        private void ViewOnDropDownItemClicked(IProductStoreItem skinPack)
        {
            UpdateView(skinPack, true);
        }

        private void ViewOnMoreCoinsButtonClicked()
        {
            NeedMoreCoins();
        }

        protected override void GoBack()
        {
            base.GoBack();
            // base.GoBack closes the screen first. Closed then reports the outcome and clears the
            // pending purchase.
            OnClosed(_coinsClicked);
        }

        protected override void InsufficientFundsDialogWindowControllerOnClosed(WindowButtonType windowButtonType)
        {
            // Removed first so the handler runs once per dialog.
            WindowsService.DialogWindowController.Closed -= InsufficientFundsDialogWindowControllerOnClosed;
            ProcessActionService.Value.UserActivity();
            switch (windowButtonType)
            {
                // Positive leaves the store with the coins flag set. The pending purchase is kept
                // so Closed can report its product.
                case WindowButtonType.Positive:
                    NeedMoreCoins();
                    break;
                case WindowButtonType.Negative:
                case WindowButtonType.Neutral:
                    // Declining drops the pending purchase, so Closed reports null.
                    CurrentProductPurchaseData = null;
                    break;
                default:
                    throw new ArgumentOutOfRangeException("windowButtonType");
            }
        }

        protected override void PurchasePack()
        {
            // Buys the pack on screen, one unit, and records it as pending.
            CurrentProductPurchaseData = new Couple<IProductStoreItem, int>(_lastSkinPack, 1);
            Purchase(_lastSkinPack, 1);
        }
        protected override void SetSelectedItem(IProductStoreItem item)
        {
            _view.SetSelectedItem(item);
        }
        protected override void ShowBuySkinItemWindow(IProductStoreItem item, Texture skinTexture)
        {
            // Item animations are paused while the buy dialog is open and resumed in
            // BuySkinItemWindowControllerOnClosed.
            foreach (var skinListItem in _skinListItemFactory)
            {
                skinListItem.SetAnimationState(false);
            }
            base.ShowBuySkinItemWindow(item, skinTexture);
        }
        protected override void StoreServiceOnPurchaseFailed(IProductStoreItem productStoreItem, protocol.ActionError actionError, int availableInventorySpace)
        {
            if (!View.IsShown)
            {
                return;
            }
            // For this error the product is recorded so a later more-coins exit can report it. The
            // base then shows the insufficient funds dialog.
            if (actionError == protocol.ActionError.InsufficientAccessLevel)
            {
                CurrentProductPurchaseData = new Couple<IProductStoreItem, int>(productStoreItem, 1);
            }
            base.StoreServiceOnPurchaseFailed(productStoreItem, actionError, availableInventorySpace);
        }
        protected override void UpdateShopContents()
        {
            // The base only sets the refresh flag. When the screen is visible, the flag is cleared
            // here and the last pack is shown again in the same mode. Otherwise ShowView applies
            // the refresh later.
            base.UpdateShopContents();
            if (View.IsShown)
            {
                IsNeedToUpdateShopContents = false;
                ShowSkinPack(_lastSkinPack, _showMoreCoinsButton);
            }
        }
        protected override void ViewOnBuyPackButtonClicked()
        {
            // Falls back to the pack of the current skin when nothing has been shown yet.
            UpdateLastSkinPack();
            if (_lastSkinPack != null)
            {
                ShowBuyPackWindow(_lastSkinPack);
            }
            else
            {
                SLogger.LogToReport(SLogger.LogComponents.Store, "Trying to ShowBuyPackWindow without pack == null");
            }
        }

        private void InitializeDropDown()
        {
            var dropDownItems = new List<IDropDownItem<IProductStoreItem>>();
            // All pooled drop-down items are returned before one is created per pack, so repeated
            // calls don't pile up items.
            _skinListDropDownItemFactory.PutAll();
            foreach (var skinPack in SkinService.SkinsPacks.Values)
            {
                var dropDownItem = _skinListDropDownItemFactory.Create();
                var skins = SkinService.GetSkinsBySkinPackProductId(skinPack.ProductId);
                var itemsCount = -1;
                var itemsPurchased = -1;
                // The default pack gets -1 for both counts. Any other pack passes real numbers:
                // one with 8 skins, 3 of them bought, passes 3 and 8.
                if (skinPack != StoreService.DefaultSkinPack)
                {
                    itemsCount = skins.Count;
                    itemsPurchased = skins.Count(i => i.Purchased);
                }
                dropDownItem.Initialize(_view.DropDownTransform, skinPack, itemsPurchased, itemsCount);
                dropDownItems.Add(dropDownItem);
            }
            _view.SetDropDownListItems(dropDownItems);
        }

        private void NeedMoreCoins()
        {
            // Close leads to GoBack, either directly or after a skin change succeeds, and GoBack
            // reports this flag in Closed.
            _coinsClicked = true;
            Close();
        }
        private void OnClosed(bool isMoreCoinsClicked)
        {
            // Copied to a local so the null check and the call see the same delegate.
            var handler = Closed;
            if (handler != null)
            {
                handler(isMoreCoinsClicked, CurrentProductPurchaseData == null
                    ? null
                    : CurrentProductPurchaseData.First);
            }
            // Cleared after reporting so the next session starts with no pending purchase.
            CurrentProductPurchaseData = null;
        }

        private void UpdateLastSkinPack()
        {
            // Fills only an empty value, and only once the skin service is ready. A pack that was
            // already shown is kept.
            if (_lastSkinPack == null && SkinService.IsInitialized)
            {
                _lastSkinPack = SkinService.GetSkinPackBySkinProductId(OptionsService.Options.Skin);
            }
        }

        private void UpdateView(IProductStoreItem skinPack, bool reset = false)
        {
            // User activity is reported even when there is no pack to draw.
            ProcessActionService.Value.UserActivity();
            if (skinPack == null)
            {
                return;
            }
            CoroutineExecutor.StartCoroutine(UpdateViewCoroutine(skinPack, reset));
        }

        /// <summary>
        /// With reset, the spinner is shown, all pooled skin items are returned, and the grid is
        /// rebuilt with frame pauses. Without reset, the pool is not cleared and no pauses are
        /// made.
        /// </summary>
        private IEnumerator UpdateViewCoroutine(IProductStoreItem skinPack, bool reset)
        {
            if (reset)
            {
                _view.ShowSpinner();
                _skinListItemFactory.PutAll();
            }
            var skinItems = new List<ISkinListItem>();
            if (SkinService.Skins.ContainsKey(skinPack.ProductId))
            {
                var skinPackSkins = SkinService.Skins[skinPack.ProductId];
                for (int i = 0; i < skinPackSkins.Count; i++)
                {
                    var skin = skinPackSkins[i];
                    var skinItem = _skinListItemFactory.Create(skin.ProductId);
                    var skinTexture = SkinService.GetSkinTextureBySkinProductId(skin.ProductId);
                    skinItem.Initialize(_view.ItemsTransform, skinTexture, skin);
                    // The lambda captures this iteration's item and texture, because both are
                    // declared inside the loop.
                    skinItem.Clicked += () => ProcessSkinItem(skinItem.Model, skinTexture);
                    skinItems.Add(skinItem);
                    // Снижаем нагрузку на отрисовку.
                    if (reset && i % CoroutineCyclePeriod == 0)
                    {
                        yield return null;
                    }
                }
            }
            else
            {
                // A missing pack is logged, and the view is still updated with an empty list.
                SLogger.LogError(SLogger.LogComponents.Store, "Missing skin pack with id: " + skinPack.ProductId);
            }
            // The last flag is true on a reset or when the pack differs from the one shown before.
            // This comparison works because _lastSkinPack is only updated below.
            _view.Update(Account.Coins, skinPack, skinItems, SelectedSkinId, reset || _lastSkinPack != skinPack);
            AnimateLabelAndPlaySound();
            _lastSkinPack = skinPack;
            // Hides the spinner shown on reset.
            _view.HideSpinner();
        }
    }
}
