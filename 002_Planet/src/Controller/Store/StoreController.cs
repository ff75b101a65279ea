/*
 * Runs the in-game store screen. It has three modes: product shops, where nested packs are browsed
 * through a breadcrumb path; a list of coin purchases; and a list of free-coin rewards. Clicks on
 * listed items open purchase dialogs or start platform in-app purchases. The public Show methods
 * record the shop id and name, show the view, and fill it through SetStoreItems, which for
 * products starts a coroutine that builds item views from a pooled factory. The StoreService
 * events subscribed in the constructor report results back, and their handlers close the spinner,
 * refresh the list, and decide whether to return to products, reopen the skin list or close.
 * Fields such as CurrentProductPurchaseData, _backToProducts, _quitFromStore and
 * _coinsStoreWasShownFromSkinList carry one purchase across these asynchronous steps, so escape
 * and success handling depend on which flags were set earlier.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Planet.Controller.Audio;
using Planet.Controller.Shared.AdsTools;
using Planet.Controller.Shared.Spinner;
using Planet.Controller.Shared.Windows.DialogWindow;
using Planet.Controller.Store.BuySkinItemWindow;
using Planet.Controller.Store.BuyStoreItemWindow;
using Planet.Controller.Store.SkinList;
using Planet.Enums;
using Planet.Enums.Store;
using Planet.Enums.View;
using Planet.Enums.View.Store;
using Planet.Model.Map;
using Planet.Model.Options;
using Planet.Model.Store;
using Planet.Model.View.Breadcrumbs;
using Planet.Scripts.Enums.View;
using Planet.Service.Configuration;
using Planet.Service.ModalWindowsService;
using Planet.Service.Network;
using Planet.Service.Options;
using Planet.Service.Rewards;
using Planet.Service.Skin;
using Planet.Service.Store;
using Planet.Service.TopNotification;
using Planet.Tools;
using Planet.Tools.Engine.CoroutineExecutor;
using Planet.Tools.Extensions;
using protocol;
using UnityEngine;
using Zenject;
using Application = UnityEngine.Application;
using Planet.Controller.Store.BuyStoreItemWindow.BuyQuantitativeStoreItemWindow;
using Planet.View;
using Planet.View.Factory;
using Planet.View.Factory.StoreItemViewFactory;
using Planet.View.Shared.Breadcrumbs;
using Planet.View.Store;
using Planet.View.Store.RewardItem;
using Planet.View.Store.StoreItem;

namespace Planet.Controller.Store
{
    internal class StoreController : StoreControllerBase, IStoreController
    {
        /// <summary>
        /// Number of product views built between yields when a long list is built over several
        /// frames. The coroutine yields after each index divisible by this value, for example 0, 8
        /// and 16.
        /// </summary>
        private const int CoroutineCyclePeriod = 8;
        /// <summary>
        /// Lists with more products than this show the view spinner when initialized and are built
        /// over several frames. Shorter lists are built in a single pass.
        /// </summary>
        private const int ProductsCountSpinnerThreshold = 20;

        private readonly LazyInject<IBuyQuantitativeStoreItemWindowController> _buyQuantitativeStoreItemWindowController;
        private readonly IConfigurationService _configurationService;
        private readonly LazyInject<IBreadcrumbsComponent<IProductStoreItem>> _lazyBreadcrumbsComponent;
        private readonly IMap _map;
        private readonly IPoolableFactory<IRewardStoreItemView> _rewardStoreItemFactory;
        private readonly ISkinListController _skinListController;
        private readonly IStoreItemViewFactory _storeItemViewFactory;
        private readonly ITopNotificationService _topNotificationService;
        private readonly IStoreView _view;

        /// <summary>
        /// Action handed to the Closed listener. ShowView and the product-not-found path reset it
        /// to Close, and GoToRentChunk sets ShowRentChunk before notifying.
        /// </summary>
        private StoreControllerActionType _action = StoreControllerActionType.Close;
        /// <summary>
        /// Set after a coin purchase that was started to cover a product's cost. A later success or
        /// escape then reopens the pending product instead of staying on the coin list.
        /// </summary>
        private bool _backToProducts;
        /// <summary>
        /// Navigation path inside the product shop. The first step has a null model and stands for
        /// the shop root. Each later step is a nested pack the user opened.
        /// </summary>
        private BreadcrumbsViewModel<IProductStoreItem> _breadCrumbsModel;
        private Action<StoreControllerActionType> _closed;
        /// <summary>
        /// Records that the coin list was opened from the skin list, so that escaping from the coin
        /// list goes back to the skin list.
        /// </summary>
        private bool _coinsStoreWasShownFromSkinList;
        /// <summary>
        /// Product list shown last. Update, purchase success and non-first-time SetStoreItems
        /// rebuild from it.
        /// </summary>
        private List<IProductStoreItem> _currentDisplayedProducts;
        /// <summary>
        /// Coin purchase waiting for a result. Failure and success events are compared against it
        /// so that results for other purchases are ignored.
        /// </summary>
        private IInAppPurchaseStoreItem _currentInAppPurchaseStoreItem;
        /// <summary>
        /// Pack whose contents are listed, or null at the shop root. Its cost is passed to the view
        /// as the pack cost, and PurchasePack buys it.
        /// </summary>
        private IProductStoreItem _currentPack;
        private string _currentShopName;
        /// <summary>
        /// Returns how many of an inventory item the player already holds. It is used only for Item
        /// products, and when it is null the count stays at -1 and an error is logged.
        /// </summary>
        private Func<short, short, bool, int> _getItemCountFunc;
        /// <summary>
        /// When true, escaping from the coin list closes the whole store, and a successful product
        /// purchase also closes it. Show resets it on every call.
        /// </summary>
        private bool _quitFromStore;
        /// <summary>
        /// Becomes true when a listed non-skin pack reports IsPack, or when the path has more than
        /// one step. SetStoreItems clears it.
        /// </summary>
        private bool _showBreadcrumbs;
        /// <summary>
        /// Inventory items, and non-skin packs containing items, are listed only while this is
        /// true. SetGameType sets it only for survival.
        /// </summary>
        private bool _showItems;
        /// <summary>
        /// True from ShowSkinList until the skin list reports Closed. While it is true, ShowView
        /// keeps the scroll position, and hidden purchase successes still refresh the list.
        /// </summary>
        private bool _skinListIsShowing;
        /// <summary>
        /// Skin picked in the skin list that needed more coins. After the coin step, ShowSkinList
        /// reopens the skin list with this item and clears it.
        /// </summary>
        private IProductStoreItem _skinListProductStoreItem;
        /// <summary>
        /// Set when the store error message was shown because the coin store was not ready.
        /// CoinsStoreReady checks it before replacing that message with the coin list.
        /// </summary>
        private bool _storeErrorMessageWindowIsShown;

        public StoreController(
            IStoreView view,
            IViewStack viewStack,
            IStoreService storeService,
            IAccount account,
            IStoreItemViewFactory storeItemViewFactory,
            ISpinnerController spinnerController,
            LazyInject<IBuyStoreItemWindowController> buyStoreItemWindowController,
            IWindowsService windowsService,
            ISkinListController skinListController,
            ISkinService skinService,
            LazyInject<IBuyQuantitativeStoreItemWindowController> buyQuantitativeStoreItemWindowController,
            IAudioController audioController,
            IAdsToolsController adsToolsController,
            LazyInject<IBuySkinItemWindowController> buySkinItemWindowController,
            IPoolableFactory<IRewardStoreItemView> rewardStoreItemFactory,
            IConfigurationService configurationService,
            IMap map,
            LazyInject<IBreadcrumbsComponent<IProductStoreItem>> lazyBreadcrumbsComponent,
            IOptionsService optionsService,
            ICoroutineExecutor coroutineExecutor,
            ITopNotificationService topNotificationService,
            LazyInject<IProcessActionService> processActionService)
            : base(
                viewStack,
                adsToolsController,
                view,
                buyStoreItemWindowController,
                storeService,
                account,
                spinnerController,
                windowsService,
                buySkinItemWindowController,
                skinService,
                optionsService,
                coroutineExecutor,
                processActionService,
                audioController)
        {
            _view = view;
            _storeItemViewFactory = storeItemViewFactory;
            _skinListController = skinListController;
            _buyQuantitativeStoreItemWindowController = buyQuantitativeStoreItemWindowController;
            _rewardStoreItemFactory = rewardStoreItemFactory;
            _configurationService = configurationService;
            _map = map;
            _lazyBreadcrumbsComponent = lazyBreadcrumbsComponent;
            _topNotificationService = topNotificationService;

            // Handlers run whether or not the store is visible, so most of them return early when
            // View.IsShown is false.
            StoreService.PurchaseSuccess += StoreServiceOnPurchaseSuccess;
            StoreService.InAppPurchaseCanceled += StoreServiceOnInAppPurchaseCanceled;
            StoreService.InAppPurchaseFailed += StoreServiceOnInAppPurchaseFailed;
            StoreService.AppStorePurchaseFailed += StoreServiceOnAppStorePurchaseFailed;
            StoreService.InAppPurchaseSuccess += StoreServiceOnInAppPurchaseSuccess;
            StoreService.RewardSuccess += StoreServiceOnRewardSuccess;
            StoreService.RewardFailed += StoreServiceOnRewardFailed;
            StoreService.Ready += StoreServiceOnReady;
            // Store updates are routed to AccountOnUpdated, which redraws the current list and
            // drops a pending purchase once it is marked purchased.
            StoreService.Updated += AccountOnUpdated;
            StoreService.IOSInAppDeferred += StoreServiceOnInAppDeferred;
            StoreService.DeferredInAppSucceeded += StoreServiceOnDeferredInAppSucceeded;
            StoreService.CoinsStoreReady += StoreServiceOnCoinsStoreReady;
            _view.MoreCoinsButtonClicked += ViewOnMoreCoinsButtonClicked;
            // Reset removes this subscription again, so spinner interruptions are handled only
            // while the store session is live.
            SpinnerController.Interrupted += SpinnerControllerOnInterrupted;
        }

        protected override bool ShowAds => false;
        protected bool ShowRentChunkButton { get; set; }
        public StoreType CurrentStoreType { get; private set; } = StoreType.None;

        /// <summary>
        /// Only one listener is kept. Each add discards the previous handlers first, so only the
        /// most recent subscriber receives the close action.
        /// </summary>
        public event Action<StoreControllerActionType> Closed
        {
            add
            {
                _closed = null;
                _closed += value;
            }

            remove => _closed -= value;
        }

        public event Action<StoreType> StoreTypeShown;

        /// <summary>
        /// The pending action is reset to Close so that an earlier rent-chunk request is not
        /// reported again. If the shop contents are flagged stale, they are rebuilt. Otherwise only
        /// the header is redrawn with the current pack cost, and the scroll position is reset
        /// unless the user is returning from the skin list.
        /// </summary>
        public override void ShowView(bool nonStackable)
        {
            _action = StoreControllerActionType.Close;
            base.ShowView(nonStackable);

            if (IsNeedToUpdateShopContents)
            {
                UpdateShopContents();
            }
            else
            {
                UpdateView(null, !_skinListIsShowing, _currentPack?.Cost, null);
            }
        }

        /// <summary>
        /// Both flags are cleared first, so a null or unlisted game type shows neither inventory
        /// items nor the rent-chunk product. Creative shows rent chunks only when the map is
        /// rentable, and the singleplayer modes reset the store service.
        /// </summary>
        public void SetGameType(GameType? gameType)
        {
            _showItems = false;
            ShowRentChunkButton = false;
            if (!gameType.HasValue)
            {
                return;
            }

            switch (gameType)
            {
                case GameType.Survival:
                    _showItems = true;
                    break;
                case GameType.Creative:
                    ShowRentChunkButton = _map.IsMapRentable;
                    break;
                case GameType.SingleplayerSurvival:
                case GameType.SingleplayerCreative:
                    StoreService.Reset();
                    break;
            }
        }

        /// <summary>
        /// Needed before survival item lists are built. Without it, item products show no owned
        /// count and an error is logged for each one.
        /// </summary>
        public void SetGetItemCountFunc(Func<short, short, bool, int> getItemCountFunc)
        {
            _getItemCountFunc = getItemCountFunc;
        }

        /// <summary>
        /// Opens the coin list and immediately buys the smallest coin pack covering cost.
        /// _quitFromStore is set after Show because Show resets it to false, so escape closes the
        /// store instead of going back to products.
        /// </summary>
        public void ShowAndPurchaseInApp(long cost)
        {
            Show(StoreType.InAppPurchase);

            InAppPurchase(cost);

            _quitFromStore = true;
        }

        /// <summary>
        /// Lists the product's own shop, then opens the dialog or sub-list that suits the product's
        /// type on top of it.
        /// </summary>
        public void ShowAndPurchaseProduct(IProductStoreItem product)
        {
            Show(StoreType.Product, product.ShopId);
            ProcessStoreItem(product);
        }

        /// <summary>
        /// When no global product has this type, the error is logged and the store closes with the
        /// plain Close action, so listeners never get a stale rent-chunk action.
        /// </summary>
        public void ShowAndPurchaseProductType(ClientProductType productType)
        {
            IProductStoreItem product = StoreService.GetGlobalProductByType(productType);
            if (product == null)
            {
                SLogger.LogError(SLogger.LogComponents.Store, $"Can't find product with such type: {productType}");

                _action = StoreControllerActionType.Close;
                Close();
                return;
            }

            ShowGlobalProductStore();
            ProcessStoreItem(product);
        }

        /// <summary>
        /// Shop id 0 is the global shop, and its title comes from the store name resource.
        /// </summary>
        public void ShowGlobalProductStore()
        {
            ShowProductStore(0, LangResources.Store.Name);
        }

        public void ShowInAppStore(bool quitFromStore = true)
        {
            // Defaults to closing the store on escape or after purchase, unlike Show, whose
            // default is false.
            Show(StoreType.InAppPurchase, quitFromStore: quitFromStore);
        }

        public void ShowProductStore(int shopId, string shopName)
        {
            Show(StoreType.Product, shopId, shopName);
        }


        /// <summary>
        /// Refreshes only while shown and only in the product store. The current list is redrawn
        /// without reinitializing, so existing views are not returned to the pool first.
        /// </summary>
        public void Update()
        {
            if (!IsShown)
            {
                return;
            }

            switch (CurrentStoreType)
            {
                case StoreType.Product:
                    SetProductStoreItems(_currentDisplayedProducts, _currentPack);
                    break;
            }
        }

        /// <summary>
        /// The store type is cleared before closing, so the next SetStoreItems call treats any mode
        /// as shown for the first time and clears old views.
        /// </summary>
        public override void Close(bool forcibly = false)
        {
            CurrentStoreType = StoreType.None;
            base.Close(forcibly);
        }

        /// <summary>
        /// Redraws the current list. If the pending product is now marked purchased, the buy dialog
        /// is closed and the pending data is dropped, so escape cannot reopen an item that is
        /// already owned.
        /// </summary>
        private void AccountOnUpdated()
        {
            if (View.IsShown)
            {
                if (CurrentStoreType != StoreType.None)
                {
                    SetStoreItems(CurrentStoreType);

                    // First is the product and Second is the requested amount.
                    if (CurrentProductPurchaseData != null && CurrentProductPurchaseData.First.Purchased)
                    {
                        if (BuyStoreItemWindowController.HasValue && BuyStoreItemWindowController.Value.IsShown)
                        {
                            BuyStoreItemWindowController.Value.Close();
                        }

                        CurrentProductPurchaseData = null;
                    }
                }
            }
        }

        private void BreadcrumbsOnClicked(BreadcrumbsStepViewModel<IProductStoreItem> stepViewModel)
        {
            // Clicking the current, last crumb does nothing. An earlier crumb trims the path back
            // to it and lists that level.
            if (_breadCrumbsModel.Items.Last() == stepViewModel)
            {
                return;
            }

            SetProductStoreItemsForParentPack(stepViewModel);
        }

        private void BuyQuantitativeStoreItemWindowControllerOnClosed(WindowButtonType windowButtonType, int amount = 1)
        {
            // ProcessStoreItem subscribes every time it opens this window. Unsubscribing here
            // keeps a later opening from calling Purchase more than once.
            _buyQuantitativeStoreItemWindowController.Value.Closed -= BuyQuantitativeStoreItemWindowControllerOnClosed;
            Purchase(windowButtonType, amount);
        }
        
        protected override void BuySkinItemWindowControllerOnClosed(WindowButtonType windowButtonType)
        {
            BuySkinItemWindowController.Value.Closed -= BuySkinItemWindowControllerOnClosed;
            // The dialog's model replaces the pending product, with an amount of 1, so Purchase
            // buys the skin that was confirmed rather than whatever was pending before.
            CurrentProductPurchaseData = new Couple<IProductStoreItem, int>(BuySkinItemWindowController.Value.Model, second: 1);
            Purchase(windowButtonType, 1);
        }

        private void BuyStoreItemWindowControllerOnClosed(WindowButtonType windowButtonType)
        {
            // This window is subscribed afresh on each opening, so the handler unsubscribes before
            // buying.
            BuyStoreItemWindowController.Value.Closed -= BuyStoreItemWindowControllerOnClosed;
            Purchase(windowButtonType, 1);
        }

        private void RewardItemViewOnClicked(IRewardStoreItem rewardStoreItem)
        {
            // The spinner stays up until RewardSuccess or RewardFailed closes it. Both handlers
            // only act while the free-coins list is current.
            SpinnerController.Show(WaitingType.None, 3);
            StoreService.Reward(rewardStoreItem);
        }

        /// <summary>
        /// When the skin list asks for coins, the chosen skin is kept for later, the coin list is
        /// shown, and a purchase covering a positive cost starts at once. Otherwise the pending
        /// purchase and the return-to-products flag are dropped.
        /// </summary>
        private void SkinListControllerOnClosed(bool showPurchaseStore, IProductStoreItem productStoreItem)
        {
            ProcessActionService.Value.UserActivity();
            _skinListIsShowing = false;
            _skinListController.Closed -= SkinListControllerOnClosed;

            if (showPurchaseStore)
            {
                _skinListProductStoreItem = productStoreItem;
                SetInAppPurchaseStoreItems();
                if (productStoreItem?.Cost != null)
                {
                    if (productStoreItem.Cost > 0)
                    {
                        InAppPurchase(productStoreItem.Cost.Value);
                    }
                }
            }
            else
            {
                CurrentProductPurchaseData = null;
                _backToProducts = false;
            }
            // Escape from the coin list goes back to the skin list only when the skin list itself
            // requested coins.
            _coinsStoreWasShownFromSkinList = showPurchaseStore;
        }

        /// <summary>
        /// When a plain wait is interrupted while the coin store is not ready and nothing is
        /// pending, the store cannot continue and closes. In every other case only the pending
        /// purchase is discarded.
        /// </summary>
        private void SpinnerControllerOnInterrupted(WaitingType waitingType)
        {
            if (!StoreService.CoinsStoreIsReady && CurrentProductPurchaseData == null && waitingType == WaitingType.None)
            {
                Close();
                return;
            }

            CurrentProductPurchaseData = null;
        }

        private void StoreErrorMessageWindowOnClosed()
        {
            // Unsubscribes before closing, because the shared message window would otherwise close
            // the store again the next time any message closes.
            WindowsService.MessageWindowController.Closed -= StoreErrorMessageWindowOnClosed;
            Close();
        }

        /// <summary>
        /// Routes a click by item kind. Products go through ProcessStoreItem, coin purchases start
        /// directly, and the only fake purchase kind handled opens the free-coins list.
        /// </summary>
        private void StoreItemViewOnClicked(IStoreItem storeItem)
        {
            ProcessActionService.Value.UserActivity();

            switch (storeItem.StoreItemType)
            {
                case StoreItemType.Product:
                    ProcessStoreItem((IProductStoreItem) storeItem);

                    break;
                case StoreItemType.InAppPurchase:
                    InAppPurchase((IInAppPurchaseStoreItem) storeItem);

                    break;
                case StoreItemType.FakeInAppPurchase:
                    var fakeInAppPurchaseStoreItem = (IFakeInAppPurchaseStoreItem) storeItem;
                    switch (fakeInAppPurchaseStoreItem.FakePurchaseType)
                    {
                        case FakePurchaseType.FreeCoins:
                            SetStoreItems(StoreType.FreeCoins);
                            break;
                        default:
                            SLogger.LogException(new ArgumentOutOfRangeException());
                            break;
                    }

                    break;
                default:
                    SLogger.LogException(new ArgumentOutOfRangeException());

                    break;
            }
        }

        private void StoreServiceOnAppStorePurchaseFailed(IInAppPurchaseStoreItem inAppPurchaseStoreItem)
        {
            ProcessActionService.Value.UserActivity();
            // Ignored while hidden. Otherwise the pending coin purchase state is cleared and the
            // store error message is shown.
            if (!View.IsShown)
            {
                return;
            }

            InAppPurchaseFailedOrCancelled();
            WindowsService.MessageWindowController.ShowStorePurchaseError();
        }

        /// <summary>
        /// Acts only when the error message was shown because the coin store was not ready. That
        /// message is closed and the coin list is shown in its place.
        /// </summary>
        private void StoreServiceOnCoinsStoreReady()
        {
            if (!_storeErrorMessageWindowIsShown)
            {
                return;
            }

            WindowsService.MessageWindowController.Close(true);

            SetInAppPurchaseStoreItems();
        }

        private void StoreServiceOnDeferredInAppSucceeded(string name)
        {
            WindowsService.MessageWindowController.ShowDeferredPurchaseProcessed(name);
        }

        /// <summary>
        /// Shows a message for each deferred state and throws for any other state, where most
        /// handlers here only log.
        /// </summary>
        private void StoreServiceOnInAppDeferred(IInAppPurchaseStoreItem inAppPurchaseStoreItem, DeferredState deferredState)
        {
            string name = inAppPurchaseStoreItem.Name;
            switch (deferredState)
            {
                case DeferredState.Deferred:
                    WindowsService.MessageWindowController.ShowIOSPurchaseDeferredMessage(name);
                    break;
                case DeferredState.Failed:
                    WindowsService.MessageWindowController.ShowIOSDeferredPurchaseFailed(name);
                    break;
                case DeferredState.Processed:
                    WindowsService.MessageWindowController.ShowIOSDeferredPurchaseSucceeded(name);
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(deferredState), deferredState, null);
            }
        }

        private void StoreServiceOnInAppPurchaseCanceled()
        {
            ProcessActionService.Value.UserActivity();
            if (!View.IsShown)
            {
                return;
            }

            InAppPurchaseFailedOrCancelled();
        }

        /// <summary>
        /// Failures for any SKU other than the pending purchase are ignored. A special-offer limit
        /// gets its own message. Other errors show a server error when retrying is possible and a
        /// store error otherwise. Pending state is then cleared.
        /// </summary>
        private void StoreServiceOnInAppPurchaseFailed(string itemSKU, ActionError actionError, bool shouldRetry)
        {
            ProcessActionService.Value.UserActivity();
            if (!View.IsShown)
            {
                return;
            }

            if (_currentInAppPurchaseStoreItem.SKU != itemSKU)
            {
                return;
            }

            if (actionError == ActionError.SpecialOfferLimitReached)
            {
                WindowsService.MessageWindowController.ShowPurchaseLimitReachedError();
            }
            else
            {
                if (shouldRetry)
                {
                    WindowsService.MessageWindowController.ShowServerPurchaseError();
                }
                else
                {
                    WindowsService.MessageWindowController.ShowStorePurchaseError();
                }
            }

            InAppPurchaseFailedOrCancelled();
        }

        /// <summary>
        /// A null item skips the match check. A non-null item must be the pending purchase, or the
        /// event is ignored.
        /// </summary>
        private void StoreServiceOnInAppPurchaseSuccess(IInAppPurchaseStoreItem inAppPurchaseStoreItem)
        {
            ProcessActionService.Value.UserActivity();
            if (!View.IsShown)
            {
                return;
            }

            if (inAppPurchaseStoreItem != null)
            {
                if (_currentInAppPurchaseStoreItem != inAppPurchaseStoreItem)
                {
                    return;
                }

                _currentInAppPurchaseStoreItem = null;
            }

            SpinnerController.Close();

            // When the coins were bought to afford a product, escape handling reopens that product
            // with its saved amount.
            if (_backToProducts)
            {
                OnEscapePressed();
            }
        }

        /// <summary>
        /// While shown, the spinner closes, the pending purchase is cleared and the list is rebuilt
        /// so purchased states update. The store also closes if it was opened for a one-shot
        /// purchase. While hidden, pack and skin purchases still refresh the list if the skin list
        /// is open.
        /// </summary>
        private void StoreServiceOnPurchaseSuccess(IProductStoreItem productStoreItem)
        {
            ProcessActionService.Value.UserActivity();
            if (View.IsShown)
            {
                SpinnerController.Close();
                CurrentProductPurchaseData = null;
                SetProductStoreItems(_currentDisplayedProducts, _currentPack);
                if (_quitFromStore)
                {
                    OnEscapePressed();
                }
            }
            else
            {
                if (productStoreItem.Type == ClientProductType.Pack || productStoreItem.Type == ClientProductType.Skin)
                {
                    if (_skinListIsShowing)
                    {
                        SetProductStoreItems(_currentDisplayedProducts, _currentPack);
                    }
                }
            }
        }

        /// <summary>
        /// The more-coins button is enabled to match the coin store's readiness. If the coin list
        /// is already on screen, it is rebuilt with the loaded purchases.
        /// </summary>
        private void StoreServiceOnReady()
        {
            _view.SetMoreCoinsButtonState(StoreService.CoinsStoreIsReady);

            if (View.IsShown && CurrentStoreType == StoreType.InAppPurchase)
            {
                SetInAppPurchaseStoreItems();
            }
        }

        /// <summary>
        /// Only the free-coins list reacts. Each reason maps to a message, and a skipped ad leaves
        /// the title null, so no notification appears.
        /// </summary>
        private void StoreServiceOnRewardFailed(RewardService.FailReason failReason)
        {
            if (!View.IsShown)
            {
                return;
            }

            if (CurrentStoreType != StoreType.FreeCoins)
            {
                return;
            }

            SpinnerController.Close();

            string title = null;
            switch (failReason)
            {
                case RewardService.FailReason.RewardedAdsArentAvailable:
                    title = LangResources.Messages.UnableToLoadRewardedVideo;
                    break;
                case RewardService.FailReason.InternalError:
                case RewardService.FailReason.FacebookFailed:
                    title = LangResources.ActionErrors.InternalServer;
                    break;
                case RewardService.FailReason.Duplicate:
                    title = LangResources.Store.DuplicateReward;
                    break;
                case RewardService.FailReason.RewardedAdSkipped:
                    break;
                default:
                    SLogger.LogException(new ArgumentOutOfRangeException(nameof(failReason), failReason, null));
                    break;
            }
            if (!string.IsNullOrEmpty(title))
            {
                _topNotificationService.ShowNotification(title, TopNotificationSource.None, null, true, true, true, true, "", NotificationLevel.Critical);
            }
        }

        /// <summary>
        /// Shows the granted coin amount in a critical top notification, but only while the
        /// free-coins list is current.
        /// </summary>
        private void StoreServiceOnRewardSuccess(long coins)
        {
            if (!View.IsShown)
            {
                return;
            }

            if (CurrentStoreType != StoreType.FreeCoins)
            {
                return;
            }

            SpinnerController.Close();
            _topNotificationService.ShowNotification(string.Format(LangResources.Store.RewardSucceeded, coins), TopNotificationSource.None, null, true, true, true, true, "Shared/GiftBox", NotificationLevel.Critical);
        }

        private void ViewOnMoreCoinsButtonClicked()
        {
            ProcessActionService.Value.UserActivity();
            SetInAppPurchaseStoreItems();
        }

        /// <summary>
        /// Only the positive button continues. The coin list opens and a coin pack covering the
        /// pending product's cost is bought. A missing cost counts as 0, which makes the shortfall
        /// negative and picks the cheapest pack.
        /// </summary>
        protected override void InsufficientFundsDialogWindowControllerOnClosed(WindowButtonType windowButtonType)
        {
            WindowsService.DialogWindowController.Closed -= InsufficientFundsDialogWindowControllerOnClosed;
            ProcessActionService.Value.UserActivity();
            if (windowButtonType == WindowButtonType.Positive)
            {
                SetInAppPurchaseStoreItems();
                InAppPurchase(CurrentProductPurchaseData.First.Cost.GetValueOrDefault());
            }
        }

        /// <summary>
        /// Reports the recorded action, which is Close unless GoToRentChunk changed it.
        /// </summary>
        protected override void OnClosed()
        {
            _closed?.Invoke(_action);
        }

        /// <summary>
        /// Escape depends on the mode. From the coin list it closes, goes back to the skin list, or
        /// reopens the pending product. From free coins it goes back to the coin list. From
        /// products it climbs one breadcrumb or closes at the root.
        /// </summary>
        protected override void OnEscapePressed()
        {
            switch (CurrentStoreType)
            {
                case StoreType.InAppPurchase:
                    if (_quitFromStore)
                    {
                        base.OnEscapePressed();
                    }
                    else if (_coinsStoreWasShownFromSkinList)
                    {
                        ShowSkinList();
                    }
                    else if (_backToProducts)
                    {
                        _backToProducts = false;
                        // Reopens the product with the amount saved in Second, so an inventory
                        // dialog shows the same quantity as before.
                        ProcessStoreItem(CurrentProductPurchaseData.First, CurrentProductPurchaseData.Second);
                    }

                    // _quitFromStore applies to one escape only. In the other branches the product
                    // list is shown again underneath whatever was reopened.
                    if (_quitFromStore)
                    {
                        _quitFromStore = false;
                    }
                    else
                    {
                        SetStoreItems(StoreType.Product);
                    }

                    break;
                case StoreType.FreeCoins:
                    SetInAppPurchaseStoreItems();
                    break;
                case StoreType.Product:
                    // With the path [root, A, B], Count is 3 and Items[1], pack A, is listed. With
                    // only the root step, the store closes.
                    int itemsCount = _breadCrumbsModel.Items.Count;
                    if (itemsCount > 1)
                    {
                        BreadcrumbsStepViewModel<IProductStoreItem> breadcrumbsStepViewModel =
                            _breadCrumbsModel.Items[itemsCount - 2];
                        SetProductStoreItemsForParentPack(breadcrumbsStepViewModel);
                    }
                    else
                    {
                        base.OnEscapePressed();
                    }

                    break;
                case StoreType.None:
                    base.OnEscapePressed();
                    break;
                default:
                    SLogger.LogException(new ArgumentOutOfRangeException());
                    break;
            }
        }

        protected override void OnForciblyClosed()
        {
            // The close action is reported even on a forced close, so the listener is always
            // notified.
            base.OnForciblyClosed();
            OnClosed();
        }

        protected override void PurchasePack()
        {
            // The pending data is set before buying so that failure handlers and the
            // insufficient-funds flow can read the pack and amount.
            CurrentProductPurchaseData = new Couple<IProductStoreItem, int>(_currentPack, 1);
            Purchase(_currentPack);
        }

        protected override void Reset()
        {
            base.Reset();

            // Stops any list-building coroutine before the views go back to the pool, so it cannot
            // keep creating views after reset.
            CoroutineExecutor.StopAll();

            _storeItemViewFactory.PutAll();

            SpinnerController.Interrupted -= SpinnerControllerOnInterrupted;

            _currentInAppPurchaseStoreItem = null;
            _backToProducts = false;
            _currentShopName = null;
            _currentPack = null;
            _storeErrorMessageWindowIsShown = false;
        }

        /// <summary>
        /// Marks as selected only the product view whose Id matches. Views of other kinds are left
        /// unchanged.
        /// </summary>
        protected override void SetSelectedItem(IProductStoreItem item)
        {
            foreach (IStoreItemView itemView in _storeItemViewFactory)
            {
                switch (itemView.StoreItem.StoreItemType)
                {
                    case StoreItemType.Product:
                        itemView.Selected = ((IProductStoreItem) itemView.StoreItem).Id == item.Id;
                        break;
                }
            }
        }

        protected override void StoreServiceOnPurchaseFailed(IProductStoreItem productStoreItem, ActionError actionError, int availableInventorySpace)
        {
            if (!View.IsShown)
            {
                return;
            }

            // On lack of space, the free space is shown. Closing that message reopens the item
            // with that amount when it is positive, and the pending purchase is cleared before the
            // base handling.
            if (actionError == ActionError.NotEnoughSpace)
            {
                WindowsService.MessageWindowController.ShowNotEnoughInventorySpaceMessage(availableInventorySpace);
                WindowsService.MessageWindowController.Closed += () => NotEnoughInventorySpaceMessageOnClosed(productStoreItem, availableInventorySpace);
                CurrentProductPurchaseData = null;
            }

            base.StoreServiceOnPurchaseFailed(productStoreItem, actionError, availableInventorySpace);
        }

        /// <summary>
        /// The base call may mark the shop stale. Only the product store rebuilds, and other modes
        /// just clear the flag. Each path step is rebound to the fresh product with the same id and
        /// shop. The last step's scroll is saved and redrawn, so the user keeps the same depth and
        /// scroll position.
        /// </summary>
        protected override void UpdateShopContents()
        {
            base.UpdateShopContents();
            if (CurrentStoreType != StoreType.Product)
            {
                IsNeedToUpdateShopContents = false;
            }

            if (View.IsShown)
            {
                if (IsNeedToUpdateShopContents)
                {
                    IsNeedToUpdateShopContents = false;
                    foreach (BreadcrumbsStepViewModel<IProductStoreItem> breadcrumbsModelItem in _breadCrumbsModel.Items)
                    {
                        IProductStoreItem oldItem = breadcrumbsModelItem.Model;
                        if (oldItem != null)
                        {
                            IProductStoreItem newItem = StoreService.GetProductById(oldItem.Id, oldItem.ShopId);
                            if (newItem == null)
                            {
                                // When any product on the path has disappeared, the type is set to
                                // None so the Product listing counts as first time, which resets
                                // the path to the shop root.
                                CurrentStoreType = StoreType.None;
                                SetStoreItems(StoreType.Product);
                                return;
                            }

                            breadcrumbsModelItem.Model = newItem;
                        }
                    }

                    BreadcrumbsStepViewModel<IProductStoreItem> lastStepViewModel = _breadCrumbsModel.Items.Last();
                    lastStepViewModel.ScrollPosition = _view.ScrollPosition;
                    SetProductStoreItemsForParentPack(lastStepViewModel);
                }
            }
        }

        protected override void ViewOnBuyPackButtonClicked()
        {
            ShowBuyPackWindow(_currentPack);
        }

        /// <summary>
        /// Records the rent-chunk action and notifies the Closed listener with it.
        /// </summary>
        private void GoToRentChunk()
        {
            ProcessActionService.Value.UserActivity();
            _action = StoreControllerActionType.ShowRentChunk;
            OnClosed();
        }

        private void HideBreadcrumbs()
        {
            // When the lazy component has never been created, there is nothing to hide, and
            // checking HasValue avoids creating it.
            if (!_lazyBreadcrumbsComponent.HasValue)
            {
                return;
            }

            _lazyBreadcrumbsComponent.Value.Enabled = false;
            _view.SetScrollViewTopAnchor(null);
        }

        /// <summary>
        /// The shortfall is cost minus the current coins. The cheapest coin pack that covers it is
        /// chosen, or the largest one if none does. For example, cost 500 with 120 coins gives 380,
        /// so out of 100, 400 and 1000 the 400 pack is chosen, while a shortfall of 2000 picks
        /// 1000.
        /// </summary>
        private void InAppPurchase(long cost)
        {
            ProcessActionService.Value.UserActivity();
            long lack = cost - Account.Coins;
            var sortedPurchases = StoreService.Purchases.OrderBy(p => p.RevenueAmount).ToList();
            IInAppPurchaseStoreItem inAppPurchaseStoreItem = sortedPurchases
                .FirstOrDefault(p => p.RevenueAmount >= lack);

            if (inAppPurchaseStoreItem == null)
            {
                inAppPurchaseStoreItem = sortedPurchases.LastOrDefault();
                if (inAppPurchaseStoreItem == null)
                {
                    SLogger.LogError(SLogger.LogComponents.Store, "Can't find any purchase");
                    return;
                }
            }

            InAppPurchase(inAppPurchaseStoreItem);
            // Set only after a purchase actually started, so success or escape later returns to
            // the product that needed the coins.
            _backToProducts = true;
        }

        private void InAppPurchase(IInAppPurchaseStoreItem inAppPurchase)
        {
            // In the Unity editor, the chosen purchase is replaced by one fixed SKU. If that SKU
            // is absent, nothing is bought.
            if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor)
            {
                inAppPurchase =
                    StoreService.Purchases.FirstOrDefault(p => p.SKU == "com_dorletix_planetofc_0_99_coins");
                if (inAppPurchase == null)
                {
                    SLogger.LogError(SLogger.LogComponents.Store,
                        "Missing purchase with Sku 'testcoins'. Due to that fact that we have serverside validation - it can't be tested.");
                    return;
                }
            }

            // Recorded before the purchase request so that a failure event arriving early can
            // still be matched by SKU.
            _currentInAppPurchaseStoreItem = inAppPurchase;

            StoreService.InAppPurchase(inAppPurchase.SKU);

            SpinnerController.Show(WaitingType.None);
        }

        /// <summary>
        /// Common cleanup after a failed or cancelled coin purchase. It closes the spinner and
        /// drops the pending coin purchase, the return-to-products flag and the skin waiting to be
        /// reopened.
        /// </summary>
        private void InAppPurchaseFailedOrCancelled()
        {
            ProcessActionService.Value.UserActivity();
            SpinnerController.Close();
            _currentInAppPurchaseStoreItem = null;
            _backToProducts = false;
            _skinListProductStoreItem = null;
        }

        private void NotEnoughInventorySpaceMessageOnClosed(IProductStoreItem productStoreItem, int availableInventorySpace)
        {
            // Reopens the item preset to the space that is free. Zero free space ends the flow.
            if (availableInventorySpace > 0)
            {
                ProcessStoreItem(productStoreItem, availableInventorySpace);
            }
        }

        private void OnStoreTypeShown(StoreType storeType)
        {
            StoreTypeShown?.Invoke(storeType);
        }

        /// <summary>
        /// The pending data is recorded before branching, so dialogs, escape handling and
        /// insufficient-funds handling can all read the product and amount.
        /// </summary>
        private void ProcessStoreItem(IProductStoreItem storeItem, int amount = 1)
        {
            if (storeItem == null)
            {
                SLogger.LogError(SLogger.LogComponents.Store, "storeItem == null in Purchase method. This shouldn't happen.");
                return;
            }

            ProcessActionService.Value.UserActivity();

            CurrentProductPurchaseData = new Couple<IProductStoreItem, int>(storeItem, amount);
            switch (storeItem.Type)
            {
                case ClientProductType.Pack:
                    // Skin packs open the skin list. Other packs push a breadcrumb step and list
                    // their sub-items as a fresh list.
                    if (storeItem.IsSkinPack)
                    {
                        ShowSkinList();
                    }
                    else
                    {
                        // Saves the current scroll on the current step before adding the new one,
                        // so going back restores where the user was.
                        _breadCrumbsModel.Items.Last().ScrollPosition = _view.ScrollPosition;
                        _breadCrumbsModel.Items.Add(new BreadcrumbsStepViewModel<IProductStoreItem>(storeItem, storeItem.Name));
                        SetProductStoreItems(storeItem.SubItems, storeItem, true);
                    }

                    break;
                case ClientProductType.Skin:
                    ProcessSkinItem(storeItem, SkinService.GetSkinTextureBySkinProductId(storeItem.ProductId));

                    break;
                case ClientProductType.Item:
                    var inventoryProductStoreItem = storeItem as IInventoryProductStoreItem;
                    if (inventoryProductStoreItem == null)
                    {
                        SLogger.LogError(SLogger.LogComponents.Store, "Can't cast to IQuantitativePurchaseStoreItem");
                        Close();
                        return;
                    }

                    // A positive amount preselects that quantity in the window, and zero or less
                    // leaves the window's default.
                    if (amount > 0)
                    {
                        _buyQuantitativeStoreItemWindowController.Value.Show(inventoryProductStoreItem, amount);
                    }
                    else
                    {
                        _buyQuantitativeStoreItemWindowController.Value.Show(inventoryProductStoreItem);
                    }

                    _buyQuantitativeStoreItemWindowController.Value.Closed += BuyQuantitativeStoreItemWindowControllerOnClosed;
                    break;
                case ClientProductType.RentChunk:
                    GoToRentChunk();

                    break;
                case ClientProductType.RemoveAds:
                    // An already purchased remove-ads product only shows a message and opens no
                    // dialog.
                    if (storeItem.Purchased)
                    {
                        WindowsService.MessageWindowController.ShowAlreadyPurchased();
                        break;
                    }

                    BuyStoreItemWindowController.Value.Show(storeItem);
                    BuyStoreItemWindowController.Value.Closed += BuyStoreItemWindowControllerOnClosed;
                    break;
                default:
                    SLogger.LogException(new ArgumentOutOfRangeException());
                    break;
            }
        }

        /// <summary>
        /// Only the positive button buys, using the pending product. Negative and neutral leave the
        /// pending data in place and do nothing.
        /// </summary>
        private void Purchase(WindowButtonType windowButtonType, int amount)
        {
            ProcessActionService.Value.UserActivity();

            switch (windowButtonType)
            {
                case WindowButtonType.Positive:
                    Purchase(CurrentProductPurchaseData.First, amount);
                    break;

                case WindowButtonType.Negative:
                case WindowButtonType.Neutral:
                    break;
                default:
                    SLogger.LogException(new ArgumentOutOfRangeException(nameof(windowButtonType)));
                    break;
            }
        }

        /// <summary>
        /// Restarts the path with a single root step that has a null model and is titled with the
        /// current shop name.
        /// </summary>
        private void ResetBreadCrumbsModel()
        {
            _breadCrumbsModel = new BreadcrumbsViewModel<IProductStoreItem>(new List<BreadcrumbsStepViewModel<IProductStoreItem>>
                                                                            { new BreadcrumbsStepViewModel<IProductStoreItem>(null, _currentShopName) });
        }

        /// <summary>
        /// Removes steps from the end until stepViewModel is last. For example, [root, A, B, C]
        /// trimmed at A becomes [root, A]. If the step is not found, every step is removed.
        /// </summary>
        private void SetBreadcrumbsModelItems(BreadcrumbsStepViewModel<IProductStoreItem> stepViewModel)
        {
            List<BreadcrumbsStepViewModel<IProductStoreItem>> items = _breadCrumbsModel.Items;
            for (int stepIndex = items.Count - 1; stepIndex >= 0; stepIndex--)
            {
                BreadcrumbsStepViewModel<IProductStoreItem> item = items[stepIndex];
                if (item == stepViewModel)
                {
                    break;
                }

                items.Remove(item);
            }
        }

        /// <summary>
        /// When the coin store is not ready, an error message is shown instead, and closing it
        /// closes the whole store.
        /// </summary>
        private void SetInAppPurchaseStoreItems()
        {
            if (StoreService.CoinsStoreIsReady)
            {
                SetStoreItems(StoreType.InAppPurchase);
            }
            else
            {
                _storeErrorMessageWindowIsShown = true;
                WindowsService.MessageWindowController.ShowStoreError();
                WindowsService.MessageWindowController.Closed += StoreErrorMessageWindowOnClosed;
            }
        }

        private void SetProductStoreItems(List<IProductStoreItem> products, IProductStoreItem parent = null, bool initialize = false, float scrollPosition = -1)
        {
            // Runs as a coroutine, so for long lists the method returns before the views exist.
            // Reset stops any run still in progress.
            CoroutineExecutor.StartCoroutine(SetProductStoreItemsCoroutine(products, parent, initialize, scrollPosition));
        }

        private IEnumerator SetProductStoreItemsCoroutine(List<IProductStoreItem> products, IProductStoreItem parent, bool initialize, float scrollPosition = -1)
        {
            SLogger.Log(SLogger.LogComponents.Store, () => "StoreController: SetProductStoreItems()");
            ProcessActionService.Value.UserActivity();

            _currentDisplayedProducts = products;
            _currentPack = parent;

            // Assumed to be the last level until a navigable non-skin pack is found in the list.
            _breadCrumbsModel.IsLast = true;
            // Initializing switches to the product mode, returns all views to the pool and hides
            // the breadcrumbs until the list is built. Without initialize, existing views are not
            // cleared first.
            if (initialize)
            {
                CurrentStoreType = StoreType.Product;
                _storeItemViewFactory.PutAll();
                HideBreadcrumbs();
                if (_currentDisplayedProducts.Count > ProductsCountSpinnerThreshold)
                {
                    _view.ShowSpinner();
                }
            }

            long itemsCost = 0;
            for (int index = 0; index < _currentDisplayedProducts.Count; index++)
            {
                IProductStoreItem product = _currentDisplayedProducts[index];
                int productsReceived = -1;
                int productsCount = -1;
                Texture texture = null;

                switch (product.Type)
                {
                    case ClientProductType.Skin:
                        texture = SkinService.GetSkinTextureBySkinProductId(product.ProductId);
                        break;
                    // Empty packs are skipped. Non-skin packs that contain items are hidden
                    // outside survival, and the rest make the current level non-final.
                    case ClientProductType.Pack:
                        if (product.SubItems.Count == 0)
                        {
                            continue;
                        }

                        if (!product.IsSkinPack)
                        {
                            if (product.HasAnyItems && !_showItems)
                            {
                                continue;
                            }

                            if (!_showBreadcrumbs)
                            {
                                _showBreadcrumbs = product.IsPack;
                            }

                            _breadCrumbsModel.IsLast = false;
                        }
                        else
                        {
                            // The default skin pack is never listed. Other skin packs show the
                            // number of owned skins out of the total.
                            if (product == StoreService.DefaultSkinPack)
                            {
                                continue;
                            }

                            List<IProductStoreItem> skins = SkinService.GetSkinsBySkinPackProductId(product.ProductId);

                            productsCount = skins.Count;
                            productsReceived = skins.Count(i => i.Purchased);
                        }

                        break;
                    case ClientProductType.Item:
                        if (!_showItems)
                        {
                            continue;
                        }

                        var quantitativePurchase = product as IInventoryProductStoreItem;
                        if (quantitativePurchase == null)
                        {
                            SLogger.LogError(SLogger.LogComponents.Store, "Cant' cast exchange as IQuantitativePurchaseStoreItem. This shouldn't happen. Never ever.");
                        }
                        else if (_getItemCountFunc == null)
                        {
                            SLogger.LogError(SLogger.LogComponents.Store, "_getItemCountFunc == null. This shouldn't happen. Never ever.");
                        }
                        else
                        {
                            productsReceived = _getItemCountFunc.Invoke(quantitativePurchase.InventoryItemType, quantitativePurchase.MetaData, true);
                        }

                        break;
                    case ClientProductType.RemoveAds:
                        // Remove-ads is listed only if ads can show or it was already bought, and
                        // the configuration allows it.
                        if (!AdsToolsController.AdsAvailable && !Account.RemoveAdsPurchased)
                        {
                            continue;
                        }

                        if (!_configurationService.Configuration.ShowRemoveAds)
                        {
                            continue;
                        }

                        break;
                    case ClientProductType.RentChunk:
                        if (!ShowRentChunkButton)
                        {
                            continue;
                        }

                        break;
                }

                // Adds up the costs of listed products only, since skipped products leave the loop
                // earlier. For example, a pack listing items costing 300, 400 and 500 reports a
                // separate cost of 1200 next to its own cost.
                if (product.Cost != null)
                {
                    itemsCost += product.Cost.GetValueOrDefault();
                }
                // A click handler is added to each view as it is created here.
                IStoreItemView storeItemView = _storeItemViewFactory.Create(product.Id);
                storeItemView.Clicked += StoreItemViewOnClicked;

                storeItemView.Initialize(index, _view.StoreItemsTransform, product, productsReceived, productsCount, texture);
                if (product.ProductId == SelectedSkinId)
                {
                    storeItemView.Selected = true;
                }

                // Yields only while initializing a list longer than the threshold, so at most one
                // frame passes between batches of eight views.
                if (_currentDisplayedProducts.Count > ProductsCountSpinnerThreshold && index % CoroutineCyclePeriod == 0 && initialize)
                {
                    yield return null;
                }
            }

            // Pack costs are reported only inside a pack. At the shop root both stay null.
            long? packCost = null;
            long? packSeparateCost = null;
            if (parent != null)
            {
                packCost = parent.Cost;
                packSeparateCost = itemsCost;
            }
            UpdateView(false, initialize, packCost, packSeparateCost);

            // Breadcrumbs also appear once the user is deeper than the root.
            if (!_showBreadcrumbs)
            {
                _showBreadcrumbs = _breadCrumbsModel.Items.Count > 1;
            }

            if (_showBreadcrumbs)
            {
                ShowBreadcrumbs();
            }
            else
            {
                HideBreadcrumbs();
            }

            // A negative position, the default, keeps whatever scroll the view has.
            if (scrollPosition >= 0)
            {
                _view.ScrollPosition = scrollPosition;
            }
            _view.HideSpinner();
        }

        /// <summary>
        /// The root step lists the whole shop again, and any other step lists its pack's sub-items.
        /// The scroll position saved on that step is restored.
        /// </summary>
        private void SetProductStoreItemsForParentPack(BreadcrumbsStepViewModel<IProductStoreItem> stepViewModel)
        {
            SetBreadcrumbsModelItems(stepViewModel);
            List<IProductStoreItem> subItems;
            IProductStoreItem productStoreItem = stepViewModel.Model;
            if (productStoreItem == null)
            {
                subItems = StoreService.GetProductsByShopId(CurrentShopId);
            }
            else
            {
                subItems = productStoreItem.SubItems;
            }

            SetProductStoreItems(subItems, productStoreItem, true, stepViewModel.ScrollPosition);
        }

        private void SetStoreItems(StoreType storeType)
        {
            // The list is rebuilt from empty only when switching to a different mode. The same
            // mode refreshes in place.
            bool firstTime = CurrentStoreType != storeType;

            if (firstTime)
            {
                CurrentStoreType = StoreType.InAppPurchase;
                _storeItemViewFactory.PutAll();
            }

            ProcessActionService.Value.UserActivity();

            _view.SetStoreMode(storeType);
            _rewardStoreItemFactory.PutAll();
            _showBreadcrumbs = false;
            HideBreadcrumbs();
            switch (storeType)
            {
                case StoreType.InAppPurchase:
                    // When the coin store is not ready, it falls back to the global product shop.
                    if (!StoreService.CoinsStoreIsReady)
                    {
                        SLogger.LogError(SLogger.LogComponents.Store, "StoreService.Purchases.Count == 0! This shouldn't happen");
                        CurrentShopId = 0;
                        SetStoreItems(StoreType.Product);
                        return;
                    }

                    // Positions count only visible coin purchases, and the fake purchases follow
                    // directly after them.
                    int index = 0;
                    foreach (IInAppPurchaseStoreItem purchase in StoreService.Purchases)
                    {
                        if (!purchase.IsVisible)
                        {
                            continue;
                        }

                        IStoreItemView storeItemView = _storeItemViewFactory.Create(purchase.Id);
                        storeItemView.Initialize(index++, _view.StoreItemsTransform, purchase);
                        storeItemView.Clicked += StoreItemViewOnClicked;
                    }

                    foreach (IFakeInAppPurchaseStoreItem fakePurchase in StoreService.FakePurchases)
                    {
                        IStoreItemView storeItemView = _storeItemViewFactory.Create(fakePurchase.Id);
                        storeItemView.Initialize(index++, _view.StoreItemsTransform, fakePurchase);
                        storeItemView.Clicked += StoreItemViewOnClicked;
                    }

                    // The remove-ads-with-any-purchase label shows only if that offer is on,
                    // remove-ads has not been bought, the configuration allows it and ads are
                    // available.
                    bool showRemoveAdsWithAnyPurchaseLabel =
                        StoreService.RemoveAdsWithAnyPurchase && !Account.RemoveAdsPurchased &&
                        _configurationService.Configuration.ShowRemoveAds &&
                        AdsToolsController.AdsAvailable;
                    UpdateView(showRemoveAdsWithAnyPurchaseLabel, firstTime);

                    break;
                case StoreType.Product:
                    if (firstTime)
                    {
                        // A first-time product listing resets the path. If the shop data is not
                        // loaded, it is requested under the spinner, and the type is set to
                        // Product so that a later Product call rebuilds in place.
                        ResetBreadCrumbsModel();
                        if (StoreService.HasShop(CurrentShopId))
                        {
                            SetProductStoreItems(StoreService.GetProductsByShopId(CurrentShopId), initialize: true);
                        }
                        else
                        {
                            SpinnerController.Show(WaitingType.None, 3);
                            CurrentStoreType = StoreType.Product;
                            StoreService.GetShopData(CurrentShopId);
                        }
                    }
                    else
                    {
                        SetProductStoreItems(_currentDisplayedProducts, _currentPack);
                    }

                    break;
                case StoreType.FreeCoins:
                    // Reward views are stacked downward, each placed below the previous one with a
                    // gap equal to its height plus 10.
                    CurrentStoreType = StoreType.FreeCoins;

                    IRewardStoreItemView lastRewardView = null;
                    foreach (IRewardStoreItem reward in StoreService.Rewards)
                    {
                        // Rewarded-video offers are hidden when no rewarded ads provider is
                        // enabled.
                        if (reward.RewardStoreItemType == RewardStoreItemType.RewardedVideo &&
                            !AdsToolsController.IsEnabled(AdsType.Rewarded))
                        {
                            SLogger.Log(SLogger.LogComponents.Store, () => "Skipping RewardedVideo because we don't have such ads provider");
                            continue;
                        }

                        IRewardStoreItemView rewardStoreItemView = _rewardStoreItemFactory.Create();
                        rewardStoreItemView.Initialize(_view.RewardStoreItemsTransform, reward);
                        rewardStoreItemView.SetAfter(SetAfterDirection.Bottom, lastRewardView, rewardStoreItemView.Height + 10);
                        rewardStoreItemView.Clicked += RewardItemViewOnClicked;

                        lastRewardView = rewardStoreItemView;
                    }

                    UpdateView(false);

                    break;
                default:
                    SLogger.LogException(new ArgumentOutOfRangeException(nameof(storeType)));
                    break;
            }

            // Raised for every mode handled here, including the fallback path where the coin list
            // gave way to products.
            OnStoreTypeShown(storeType);
        }

        /// <summary>
        /// For the product store, a missing shop id or name is logged and replaced with the global
        /// shop. The type is reset to None before showing, so the mode set afterwards counts as
        /// first time. A spinner is shown while offline.
        /// </summary>
        private void Show(StoreType storeType, int? shopId = null, string shopName = null, bool quitFromStore = false)
        {
            if (storeType == StoreType.Product)
            {
                if (shopId == null)
                {
                    SLogger.LogError(SLogger.LogComponents.Store, "shopId must be initialized if StoreType is Product");
                    shopId = 0;
                }

                if (string.IsNullOrEmpty(shopName))
                {
                    SLogger.LogError(SLogger.LogComponents.Store, "shopName must be initialized if StoreType is Product");
                    shopName = LangResources.Store.Name;
                }
            }

            _currentShopName = shopName;
            if (shopId != null)
            {
                CurrentShopId = (int) shopId;
            }

            // Every Show overwrites this flag, so callers that need a different value must set it
            // after Show returns.
            _quitFromStore = quitFromStore;

            CurrentStoreType = StoreType.None;
            ShowView();

            switch (storeType)
            {
                case StoreType.Product:
                    SetStoreItems(StoreType.Product);
                    break;
                case StoreType.InAppPurchase:
                    SetInAppPurchaseStoreItems();
                    break;
                default:
                    SLogger.LogException(new ArgumentOutOfRangeException(nameof(storeType), storeType, null));
                    break;
            }

            if (!ProcessActionService.Value.IsOnline)
            {
                _view.ShowSpinner();
            }
        }

        private void ShowBreadcrumbs()
        {
            // The Clicked handler is added only when the lazy component is first created, which
            // keeps repeated shows from adding duplicate handlers.
            if (!_lazyBreadcrumbsComponent.HasValue)
            {
                _lazyBreadcrumbsComponent.Value.Clicked += BreadcrumbsOnClicked;
            }

            IBreadcrumbsComponent<IProductStoreItem> breadcrumbsComponent = _lazyBreadcrumbsComponent.Value;
            breadcrumbsComponent.Enabled = true;
            // Anchors the crumbs under the header and puts the top of the scroll view under the
            // crumbs.
            UIWidget breadcrumbsRoot = breadcrumbsComponent.SetAnchor(_view.HeaderWidget, _view.Obj.Transform);
            _view.SetScrollViewTopAnchor(breadcrumbsRoot);

            breadcrumbsComponent.SetModel(_breadCrumbsModel);
        }

        private void ShowSkinList()
        {
            ProcessActionService.Value.UserActivity();
            _skinListIsShowing = true;
            _skinListController.Closed += SkinListControllerOnClosed;

            // When a skin was waiting for coins, the skin list reopens ready to buy it and the
            // skin is cleared. Otherwise the pending pack's skins are listed.
            if (_skinListProductStoreItem == null)
            {
                _skinListController.ShowSkinPack(CurrentProductPurchaseData?.First, showMoreCoinsButton: true);
            }
            else
            {
                _skinListController.ShowAndBuyItem(_skinListProductStoreItem);
                _skinListProductStoreItem = null;
            }
        }

        private void UpdateView(bool? showRemoveAdsWithAnyPurchaseLabel = null,
                                bool resetPosition = true,
                                long? packCost = null,
                                long? packSeparateCost = null)
        {
            // Redraws the coins and optional labels, then plays the label animation and sound.
            _view.Update(Account.Coins, showRemoveAdsWithAnyPurchaseLabel, resetPosition, packCost, packSeparateCost);
            AnimateLabelAndPlaySound();
        }
    }
}
