/*
 * Shared logic for the store screens. It holds the injected services, tracks a pending purchase in
 * CurrentProductPurchaseData, and drives the purchase, error and dialog flows that subclasses
 * complete through abstract hooks. A purchase first checks coins, then shows the spinner and asks
 * the store service. Failures come back through PurchaseFailed. A stale shop triggers a shop data
 * request, and its reply can run the purchase again at the new price. The skin choice is kept
 * locally in SelectedSkinId and only sent to the account when the screen closes.
 */
using System;
using Planet.Controller.Audio;
using Planet.Controller.Shared.AdsTools;
using Planet.Controller.Shared.Spinner;
using Planet.Controller.Store.BuySkinItemWindow;
using Planet.Controller.Store.BuyStoreItemWindow;
using Planet.Enums.View;
using Planet.Model.Options;
using Planet.Model.Store;
using Planet.Service.ModalWindowsService;
using Planet.Service.Network;
using Planet.Service.Options;
using Planet.Service.Skin;
using Planet.Service.Store;
using Planet.Tools;
using Planet.Tools.Engine.CoroutineExecutor;
using Planet.View;
using Planet.View.Store;
using UnityEngine;
using Zenject;

namespace Planet.Controller.Store
{
    internal abstract class StoreControllerBase : InteractableViewController
    {
        protected Planet.Model.Options.IAccount Account { get; private set; }
        protected Zenject.LazyInject<Planet.Controller.Store.BuySkinItemWindow.IBuySkinItemWindowController> BuySkinItemWindowController { get; private set; }
        protected Zenject.LazyInject<Planet.Controller.Store.BuyStoreItemWindow.IBuyStoreItemWindowController> BuyStoreItemWindowController { get; private set; }
        protected Planet.Tools.Engine.CoroutineExecutor.ICoroutineExecutor CoroutineExecutor { get; private set; }

        /// <summary>
        /// The pending purchase as a product and an amount. It is set before buying, read when shop
        /// data arrives, and cleared by subclasses when the user gives up.
        /// </summary>
        protected Planet.Tools.Couple<Planet.Model.Store.IProductStoreItem, int> CurrentProductPurchaseData { get; set; }

        /// <summary>
        /// The getter logs an error and falls back to 0 if no shop id has been set since the last
        /// Reset.
        /// </summary>
        protected int CurrentShopId
        {
            get
            {
                if (_currentShopId == null)
                {
                    Planet.Tools.SLogger.LogError(Planet.Tools.SLogger.LogComponents.Store, "_currentShopId hasn't value");
                    _currentShopId = 0;
                }
                return _currentShopId.Value;
            }
            set
            {
                _currentShopId = value;
            }
        }

        protected bool IsNeedToUpdateShopContents { get; set; }

        protected Planet.Service.Options.IOptionsService OptionsService { get; private set; }
        /// <summary>
        /// The skin chosen on screen. ShowView starts it as the account skin, and it is sent to the
        /// account only on Close.
        /// </summary>
        protected long SelectedSkinId { get; set; }
        protected Planet.Service.Skin.ISkinService SkinService { get; private set; }
        protected Planet.Controller.Shared.Spinner.ISpinnerController SpinnerController { get; private set; }
        protected Planet.Service.Store.IStoreService StoreService { get; private set; }
        protected Planet.Service.ModalWindowsService.IWindowsService WindowsService { get; private set; }

        private readonly IAudioController _audioController;
        protected readonly LazyInject<IProcessActionService> ProcessActionService;
        /// <summary>
        /// int.MinValue marks that no coins value has been seen yet. The first
        /// AnimateLabelAndPlaySound call after construction or Reset therefore only records the
        /// value.
        /// </summary>
        private long _previousCoinsValue = int.MinValue;
        private readonly IStoreViewBase _view;
        /// <summary>
        /// Null after Reset. StoreServiceOnShopDataReceived reads it directly, so with no shop set
        /// no reply matches and nothing is logged.
        /// </summary>
        private int? _currentShopId;

        protected StoreControllerBase(IViewStack viewStack,
            IAdsToolsController adsToolsController,
            IStoreViewBase view,
            LazyInject<IBuyStoreItemWindowController> buyStoreItemWindowController,
            IStoreService storeService,
            IAccount account,
            ISpinnerController spinnerController,
            IWindowsService windowsService,
            LazyInject<IBuySkinItemWindowController> buySkinItemWindowController,
            ISkinService skinService,
            IOptionsService optionsService,
            ICoroutineExecutor coroutineExecutor,
            LazyInject<IProcessActionService> processActionService,
            IAudioController audioController)
            : base(viewStack, adsToolsController, view)
        {
            _view = view;
            ProcessActionService = processActionService;
            _audioController = audioController;

            BuyStoreItemWindowController = buyStoreItemWindowController;
            StoreService = storeService;
            Account = account;
            SpinnerController = spinnerController;
            WindowsService = windowsService;
            BuySkinItemWindowController = buySkinItemWindowController;
            SkinService = skinService;
            OptionsService = optionsService;
            CoroutineExecutor = coroutineExecutor;

            // These subscriptions are not removed anywhere in this class.
            StoreService.PurchaseFailed += StoreServiceOnPurchaseFailed;
            StoreService.ShopDataReceived += StoreServiceOnShopDataReceived;
            _view.BuyPackButtonClicked += ViewOnBuyPackButtonClicked;
        }

        private void BuyStoreItemWindowControllerOnClosed(WindowButtonType buttonType)
        {
            switch (buttonType)
            {
                case WindowButtonType.Positive:
                    // Confirming the buy-pack dialog hands off to the subclass's pack purchase.
                    PurchasePack();
                    break;
                case WindowButtonType.Negative:
                case WindowButtonType.Neutral:
                    // Ничего.
                    break;
                default:
                    throw new ArgumentOutOfRangeException("buttonType", buttonType, null);
            }
        }

        private void OptionsServiceOnChangeSkinSucceeded()
        {
            // Removed so a later skin change doesn't close the store again.
            OptionsService.ChangeSkinSucceeded -= OptionsServiceOnChangeSkinSucceeded;
            // GoBack runs only while the screen is still shown.
            if (IsShown)
            {
                GoBack();
            }
        }

        protected abstract void BuySkinItemWindowControllerOnClosed(WindowButtonType obj);
        protected virtual void StoreServiceOnPurchaseFailed(IProductStoreItem productStoreItem, protocol.ActionError actionError, int availableInventorySpace)
        {
            if (!View.IsShown)
            {
                return;
            }
            switch (actionError)
            {
                case protocol.ActionError.InsufficientAccessLevel:
                    // This error opens the insufficient funds dialog.
                    ShowInsufficientFundsDialog();
                    break;
                case protocol.ActionError.ShopIsNotCheckedOut:
                    // The shop data is requested again, and the method returns before the spinner
                    // is closed, so the spinner stays until the reply is handled.
                    StoreService.GetShopData(productStoreItem.ShopId);
                    return;
                case protocol.ActionError.InventoryIsFull:
                    WindowsService.MessageWindowController.ShowInventoryIsFullMessage();
                    break;
                default:
                    WindowsService.MessageWindowController.ShowBadRequestMessage();
                    break;
            }
            // Closes the spinner for every case except the shop refresh.
            SpinnerController.Close();
        }

        private void StoreServiceOnShopDataReceived(int shopId)
        {
            // Only a reply for the pending purchase's shop, while the screen is shown, is checked
            // against the refreshed product list.
            if (CurrentProductPurchaseData != null && CurrentProductPurchaseData.First.ShopId == shopId
                && View.IsShown)
            {
                var product = StoreService.GetProductById(CurrentProductPurchaseData.First.Id,
                    CurrentProductPurchaseData.First.ShopId);
                // The product is gone from the refreshed shop.
                if (product == null)
                {
                    SpinnerController.Close();
                    WindowsService.MessageWindowController.ShowItemDeleted();
                }
                else
                {
                    // Retries with the refreshed product and the original amount, replacing the
                    // pending data first.
                    Action purchaseAction = () =>
                    {
                        CurrentProductPurchaseData = new Couple<IProductStoreItem, int>(product,
                            CurrentProductPurchaseData.Second);
                        Purchase(product, CurrentProductPurchaseData.Second);
                    };
                    // When the price went up, for example from 100 to 120, the user must confirm
                    // the new price before purchaseAction runs.
                    if (product.Cost > CurrentProductPurchaseData.First.Cost)
                    {
                        WindowsService.DialogWindowController.ShowItemPriceIncreased(product.Cost);
                        WindowsService.DialogWindowController.Closed +=
                            type => ItemPriceIncreasedDialogOnClosed(type, purchaseAction);
                    }
                }
            }
            // Uses the raw field, which is null after Reset, so that no reply matches then.
            if (_currentShopId.HasValue && _currentShopId.Value == shopId)
            {
                SpinnerController.Close();
                UpdateShopContents();
            }
        }

        public override void Close(bool forcibly = false)
        {
            // Reset runs first on every path, stopping coroutines and clearing the shop and coin
            // state.
            Reset();
            if (forcibly)
            {
                base.Close(true);
            }
            else if (Account.Skin != SelectedSkinId)
            {
                // A changed selection is sent to the account, and GoBack follows once the change
                // succeeds.
                UpdateSkin(SelectedSkinId);
            }
            else
            {
                GoBack();
            }
            // Skin textures are unloaded whichever path was taken.
            SkinService.UnloadSkinTextures();
        }

        public override void ShowView(bool nonStackable)
        {
            base.ShowView(nonStackable);
            // Each show starts with the account's current skin selected.
            SelectedSkinId = Account.Skin;
        }

        protected void AnimateLabelAndPlaySound()
        {
            var value = Account.Coins;
            if (_previousCoinsValue == value)
            {
                return;
            }
            // Nothing is animated or played while the screen is hidden or on the first reading. A
            // change from 100 to 150 animates as an increase.
            if (IsShown && _previousCoinsValue != int.MinValue)
            {
                var increased = value > _previousCoinsValue;
                _view.AnimateLabel(increased);
                _audioController.PlayCoins();
            }
            _previousCoinsValue = value;
        }
        protected virtual void GoBack()
        {
            SpinnerController.Close();
            // This call does the actual closing. Close above decides when to reach it.
            base.Close(false);
        }
        protected abstract void InsufficientFundsDialogWindowControllerOnClosed(WindowButtonType windowButtonType);
        protected void ProcessSkinItem(IProductStoreItem item, Texture skinPackTexture)
        {
            ProcessActionService.Value.UserActivity();
            // Owned skins are only selected locally. Unowned ones open the buy dialog.
            if (item.Purchased)
            {
                SelectedSkinId = item.ProductId;
                SetSelectedItem(item);
            }
            else
            {
                ShowBuySkinItemWindow(item, skinPackTexture);
            }
        }
        protected void Purchase(IProductStoreItem productStoreItem, int amount = 1)
        {
            // A null cost counts as 0. A cost of 50 with amount 2 needs at least 100 coins.
            if (Account.Coins >= (productStoreItem.Cost.GetValueOrDefault() * amount))
            {
                SpinnerController.Show(Enums.WaitingType.None, 3);
                StoreService.Purchase(productStoreItem, amount);
            }
            else
            {
                ShowInsufficientFundsDialog();
            }
        }
        protected virtual void Reset()
        {
            // Stopping all coroutines also stops a view fill that is still running.
            CoroutineExecutor.StopAll();
            _currentShopId = null;
            _previousCoinsValue = int.MinValue;
        }
        protected abstract void PurchasePack();
        protected void ShowBuyPackWindow(IProductStoreItem pack)
        {
            ProcessActionService.Value.UserActivity();
            BuyStoreItemWindowController.Value.Show(pack);
            // Subscribed again on every open.
            BuyStoreItemWindowController.Value.Closed += BuyStoreItemWindowControllerOnClosed;
        }
        protected abstract void SetSelectedItem(IProductStoreItem item);
        protected virtual void ShowBuySkinItemWindow(IProductStoreItem item, Texture skinTexture)
        {
            ProcessActionService.Value.UserActivity();
            BuySkinItemWindowController.Value.Show(item, skinTexture);
            // Subscribed again on every open. The subclass handler removes itself when it runs.
            BuySkinItemWindowController.Value.Closed += BuySkinItemWindowControllerOnClosed;
        }
        protected virtual void UpdateShopContents()
        {
            // Only flags the refresh. Subclasses act on the flag.
            IsNeedToUpdateShopContents = true;
        }
        protected abstract void ViewOnBuyPackButtonClicked();

        private void ItemPriceIncreasedDialogOnClosed(WindowButtonType button, Action purchaseAction)
        {
            // Any other button drops the retry.
            if (button == WindowButtonType.Positive)
            {
                purchaseAction();
            }
        }

        private void ShowInsufficientFundsDialog()
        {
            WindowsService.DialogWindowController.ShowInsufficientFundsMessage();
            // This adds the handler on every dialog, so the subclass handler has to remove itself.
            WindowsService.DialogWindowController.Closed += InsufficientFundsDialogWindowControllerOnClosed;
        }
        private void UpdateSkin(long skinId)
        {
            SpinnerController.Show(Enums.WaitingType.None, 3);
            // If the options already hold this skin, no request is sent. The success handler runs
            // directly and goes back.
            if (OptionsService.Options.Skin == skinId)
            {
                OptionsServiceOnChangeSkinSucceeded();
                return;
            }
            OptionsService.ChangeSkinSucceeded += OptionsServiceOnChangeSkinSucceeded;
            // GoBack now waits for ChangeSkinSucceeded.
            ProcessActionService.Value.UpdateUserAccountAction(skin: skinId);
            OptionsService.SetHasEverChangedSkin(true);
        }
    }
}
