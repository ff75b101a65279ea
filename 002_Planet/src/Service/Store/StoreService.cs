/*
 * Connects Unity IAP to the game server's shop protocol and turns both into store items and events
 * for the rest of the game. Real-money purchases go from InAppPurchase to the platform store, then
 * ProcessPurchase validates the receipt and saves it as deferred, then the server's InAppPurchase
 * events settle it. Saved receipts are resent on a timer until the server settles them. In-game
 * shops come in as shop data events and are built into trees of product items kept per shop id.
 * Account updates, purchase results and reward results keep the Purchased flags, the remove-ads
 * state and the reward list in step, and each change is re-raised as one of the public events.
 */
using UnityEngine.Purchasing;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Timers;
using Planet.Ads;
using Planet.Enums;
using Planet.Enums.Store;
using Planet.Model.Factory;
using Planet.Model.Map.Item;
using Planet.Model.Options;
using Planet.Model.Store;
using Planet.Service.Network;
using Planet.Service.Options;
using Planet.Service.Rewards;
using Planet.Service.Skin;
using Planet.Service.Tools;
using Planet.Tools;
using Planet.Tools.Extensions;
using protocol;
using UnityEngine;
using UnityEngine.Advertisements.MiniJSON;
using UnityEngine.Purchasing.Security;
using Zenjector.Interface;

namespace Planet.Service.Store
{
    /// <summary>
    /// Acts as the Unity IAP listener, so Unity calls OnInitialized, OnInitializeFailed,
    /// ProcessPurchase and OnPurchaseFailed on it after InitializeBiller runs.
    /// </summary>
    internal sealed class StoreService : IStoreService,
                                          IStoreListener
    {
        #region Constructors

        /// <summary>
        /// Subscribes to the server, account, reward and app-quit events before building the local
        /// skin pack and starting billing, so no server result can arrive without a handler.
        /// </summary>
        public StoreService(IProcessActionService processActionService, IProcessEventService processEventService, IToolsService toolsService, 
                            IAccount account, ISkinService skinService, IRewardService rewardService, IUnityEventService eventService, IAdsManager adsManager,
                            IStoreItemFactory storeItemFactory, IGenericFactory<IItemSet> itemSetFactory, IOptionsService optionsService)
        {
            _account = account;
            _skinService = skinService;
            _processActionService = processActionService;
            _toolsService = toolsService;
            _rewardService = rewardService;
            _adsManager = adsManager;
            _storeItemFactory = storeItemFactory;
            _itemSetFactory = itemSetFactory;
            _optionsService = optionsService;


            // Each account update re-syncs Purchased flags and rebuilds rewards (see
            // AccountOnUpdated).
            account.Updated += AccountOnUpdated;

            processEventService.PurchaseFailed += ProcessServiceOnPurchaseFailed;
            processEventService.PurchaseSucceeded += ProcessServiceOnPurchaseSucceeded;
            processEventService.InAppPurchaseFailed += ProcessEventServiceOnInAppPurchaseFailed;
            processEventService.InAppPurchaseSucceeded += ProcessEventServiceOnInAppPurchaseSucceeded;
            processEventService.ProductsUpdated += ProcessEventServiceOnProductsUpdated;

            processEventService.RewardActivitySucceeded += ProcessEventServiceOnRewardActivitySucceeded;
            processEventService.ActionFailed += ProcessEventServiceOnActionFailed;

            processEventService.ShopDataEvent += ProcessEventServiceOnShopDataEvent;

            // The rent-chunk and default skin pack items are built locally with ids -2 and -1
            // rather than from server data; InitializeProducts adds both to shop 0.
            _rentChunkStoreItem = _storeItemFactory.CreateDefaultProductStoreItem(-2, ClientProductType.RentChunk.ToString(), null, ClientProductType.RentChunk);
   
            // The default pack gets one skin item per value of the Skin enum, and each skin's id
            // is the enum's integer value, with the pack as its parent.
            DefaultSkinPack = _storeItemFactory.CreateDefaultProductStoreItem(-1, "Default", null, ClientProductType.Pack);
            var items = new List<IProductStoreItem>();
            foreach (Planet.Enums.Skin skin in Enum.GetValues(typeof(Planet.Enums.Skin)))
            {
                items.Add(_storeItemFactory.CreateDefaultProductStoreItem((int) skin, skin.ToString(), DefaultSkinPack, ClientProductType.Skin));
            }

            DefaultSkinPack.SetSubItems(items);
            // Gives the skin service the locally built pack before any shop data arrives; shop 0
            // data later calls Initialize again with false and the server items.
            _skinService.Initialize(new List<IProductStoreItem> { DefaultSkinPack }, true);

            // These lists must exist before InitializeInAppPurchases, because OnInitialized
            // appends to Purchases and reward handling fills Rewards.
            Purchases = new List<IInAppPurchaseStoreItem>();
            FakePurchases = new List<IFakeInAppPurchaseStoreItem>();
            Rewards = new List<IRewardStoreItem>();

            // Either starts Unity IAP now or waits for the protocol settings event if the in-app
            // list is still empty.
            InitializeInAppPurchases();

            _rewardService.ActionFailed += RewardServiceOnActionFailed;
            _rewardService.ActionSucceeded += RewardServiceOnActionSucceeded;

            // Quitting only stops the retry timer; saved deferred receipts stay in options and are
            // resent the next time ProcessDeferredPurchases runs.
            eventService.ApplicationQuit += EventServiceOnApplicationQuit;
        }

        #endregion

        #region Deferred

        /// <summary>
        /// Raised with Processed when the server confirms an SKU listed in the options'
        /// IOSDeferredPurchases, and with Failed when the store rejects one for a hard failure
        /// reason.
        /// </summary>
        public event Action<IInAppPurchaseStoreItem, DeferredState> IOSInAppDeferred;

        /// <summary>
        /// Copies the delegate to a local before the null check, so a handler removed on another
        /// thread between the check and the call cannot cause a null call.
        /// </summary>
        private void OnIOSInAppDeferred(IInAppPurchaseStoreItem product, DeferredState state)
        {
            Action<IInAppPurchaseStoreItem, DeferredState> handler = IOSInAppDeferred;
            if (handler != null)
                handler(product, state);
        }

        #endregion Deferred

        #region Events

        public event Action<IInAppPurchaseStoreItem> AppStorePurchaseFailed;
        public event Action CoinsStoreReady;
        public event Action<string> DeferredInAppSucceeded;
        public event Action InAppPurchaseCanceled;
        public event Action<string, ActionError, bool> InAppPurchaseFailed;
        public event Action<IInAppPurchaseStoreItem> InAppPurchaseSuccess;
        public event Action<IProductStoreItem, ActionError, int> PurchaseFailed;
        public event Action<IProductStoreItem> PurchaseSuccess;
        public event Action Ready;
        public event Action<RewardService.FailReason> RewardFailed;
        public event Action<long> RewardSuccess;
        public event Action<int> ShopDataReceived;
        public event Action Updated;

        #endregion Events

        #region Properties

        /// <summary>
        /// True only when OnInitialized found at least one visible, available in-app product.
        /// </summary>
        public bool CoinsStoreIsReady { get; private set; }
        public IProductStoreItem DefaultSkinPack { get; private set; }
        public List<IFakeInAppPurchaseStoreItem> FakePurchases { get; private set; }
        /// <summary>
        /// Set to false when InAppPurchase starts a purchase and to true when the server reports an
        /// in-app success; failures do not reset it.
        /// </summary>
        public bool LastPurchaseSucceeded { get; private set; }
        public List<IInAppPurchaseStoreItem> Purchases { get; private set; }
        /// <summary>
        /// Copied from the protocol settings on every OnInitialized.
        /// </summary>
        public bool RemoveAdsWithAnyPurchase { get; private set; }
        public List<IRewardStoreItem> Rewards { get; private set; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Only the server shop models are dropped; Purchases, Rewards and the local default pack
        /// are kept.
        /// </summary>
        public void Reset()
        {
            _shopDictionary.Clear();
        }

        /// <summary>
        /// Unity IAP callback after a successful Initialize; it stores the controller that
        /// InAppPurchase needs, then matches store products to the server's in-app list.
        /// </summary>
        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
            _unityStoreController = controller;

            SLogger.Log(SLogger.LogComponents.Store, () => "UnityPurchasing.OnInitialized. Available items:");
            foreach (Product item in controller.products.all)
            {
                if (item.availableToPurchase)
                {
                    SLogger.Log(SLogger.LogComponents.Store, () => string.Join(" - ",
                                                                         item.metadata.localizedTitle,
                                                                         item.metadata.localizedDescription,
                                                                         item.metadata.isoCurrencyCode,
                                                                         item.metadata.localizedPrice.ToString(),
                                                                         item.metadata.localizedPriceString,
                                                                         item.transactionID,
                                                                         item.receipt));
                }
            }

            // Indexes store products by store-specific id so each server SKU can be looked up;
            // ToDictionary throws if two products share that id.
            Dictionary<string, Product> dictionary = _unityStoreController.products.all.ToDictionary(x => x.definition.storeSpecificId);
            foreach (pInapp pInapp in _toolsService.SetupProtocolSettings.Inapps)
            {
                if (dictionary.ContainsKey(pInapp.sku))
                {
                    Product product = dictionary[pInapp.sku];
                    // A product counts as unavailable if the store reports it so or if its
                    // localized title starts with "#"; it is shown only when the server also marks
                    // it visible.
                    bool available = product.availableToPurchase && !product.metadata.localizedTitle.StartsWith("#");
                    bool show = pInapp.is_visible && available;
                    if (show)
                        Purchases.Add(_storeItemFactory.CreateInAppPurchaseStoreItem(pInapp, product));
                }
            }

            // Readiness is decided by whether any product survived the filter; with none,
            // CoinsStoreReady is not raised, but Ready still is.
            if (Purchases.Count == 0)
            {
                CoinsStoreIsReady = false;

                SLogger.LogError(SLogger.LogComponents.Store, "There is no available purchases!");
            }
            else
            {
                CoinsStoreIsReady = true;
                OnCoinsStoreReady();
            }

            // The cheapest product sets the reference rate of revenue per unit of price, and every
            // product is given that rate.
            var cheapestPurchase = Purchases.OrderBy(p => p.Price).FirstOrDefault();
            if (cheapestPurchase != null)
            {
                // For example, a cheapest product at price 5 that yields 500 gives a buffer of
                // 100, and that same value is passed to each purchase's SetBonusAmount.
                float buffer = cheapestPurchase.RevenueAmount / cheapestPurchase.Price;

                foreach (IInAppPurchaseStoreItem purchase in Purchases)
                {
                    purchase.SetBonusAmount(buffer);
                }
            }

            // Read here so the flag follows the settings present when billing last initialized.
            RemoveAdsWithAnyPurchase = _toolsService.SetupProtocolSettings.RemoveAdsWithAnyPurchase;

            OnReady();
        }

        /// <summary>
        /// Only logs the reason; Purchases stays empty, so InAppPurchase later fails with
        /// PurchasingUnavailable once it finds the controller missing.
        /// </summary>
        public void OnInitializeFailed(InitializationFailureReason errors)
        {
            SLogger.Log(SLogger.LogComponents.Store, () => "Billing failed to initialize!");
            switch (errors)
            {
                case InitializationFailureReason.AppNotKnown:
                    SLogger.LogError(SLogger.LogComponents.Store, "Is your App correctly uploaded on the relevant publisher console?");
                    break;

                case InitializationFailureReason.PurchasingUnavailable:
                    SLogger.LogError(SLogger.LogComponents.Store, "Billing disabled!");
                    break;

                case InitializationFailureReason.NoProductsAvailable:
                    SLogger.LogError(SLogger.LogComponents.Store, "No products available for purchase!");
                    break;
            }
        }

        /// <summary>
        /// Failures are keyed by the product's definition id, which ProcessAppStoreFailedPurchase
        /// matches against each purchase's SKU.
        /// </summary>
        public void OnPurchaseFailed(Product item, PurchaseFailureReason reason)
        {
            string itemSKU = item.definition.id;

            ProcessAppStoreFailedPurchase(itemSKU, reason);
        }

        /// <summary>
        /// Returns Pending on the normal path, so Unity IAP keeps the transaction open while the
        /// server checks the receipt and credits the player.
        /// </summary>
        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
        {
            string unityIapReceipt = e.purchasedProduct.receipt;
            try
            {
                Validate(unityIapReceipt);
            }
            catch (IAPSecurityException)
            {
                SLogger.LogError(SLogger.LogComponents.Store, "Invalid receipt, not unlocking content");

                // A receipt that fails local validation is left pending and is not sent to the
                // server or saved as deferred.
                return PurchaseProcessingResult.Pending;
            }

            string productId = e.purchasedProduct.definition.id;
            SLogger.LogToReport(SLogger.LogComponents.Store, $"Id: {productId} Receipt: {unityIapReceipt}");

            // In the editor the Payload step is skipped and the fixed receipt string below is what
            // gets saved and sent.
            if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor)
            {
                unityIapReceipt = "{\"json\":\"{\\\"orderId\\\":\\\"GPA.0000-0000-0000-00000\\\",\\\"packageName\\\":\\\"com.dorletix.planetofc\\\",\\\"productId\\\":\\\"com_dorletix_planetofc_0_99_coins\\\",\\\"purchaseTime\\\":1451378850504,\\\"purchaseState\\\":0,\\\"purchaseToken\\\":\\\"<PURCHASE_TOKEN>\\\"}\",\"signature\":\"<SIGNATURE>\"}";
                SLogger.Log(SLogger.LogComponents.Store, () => "UnityEditor test purchase! ActionFactory.CreateInAppPurchaseAction id: testcoins");
            }
            else
            {
                // On devices the Unity receipt is a JSON wrapper, and only its Payload field is
                // stored and sent to the server.
                var parsedReceipt = Json.Deserialize(unityIapReceipt) as Dictionary<string, object>;
                if (parsedReceipt == null || !parsedReceipt.ContainsKey("Payload"))
                {
                    SLogger.LogError(SLogger.LogComponents.Store, $"Receipt is null or invalid: {unityIapReceipt}");

                    // A receipt that cannot be parsed, or that has no Payload, is completed
                    // without crediting, so Unity IAP will not deliver it again.
                    return PurchaseProcessingResult.Complete;
                }

                unityIapReceipt = parsedReceipt["Payload"].ToString();
            }

            // The receipt is saved and persisted before the server call, so a crash or a retryable
            // failure still leaves it for ProcessDeferredPurchases; a duplicate receipt is not
            // added twice.
            if (!this._optionsService.Options.DeferredPurchases.ContainsKey(unityIapReceipt))
            {
                this._optionsService.Options.DeferredPurchases.Add(unityIapReceipt, productId);
                _optionsService.SetDeferredPurchases(this._optionsService.Options.DeferredPurchases);
            }

            // The server's answer comes back through the InAppPurchaseSucceeded or
            // InAppPurchaseFailed handlers with this same receipt string.
            this._processActionService.InAppPurchaseAction(unityIapReceipt);

            SLogger.LogToReport(SLogger.LogComponents.Store, Planet.Tools.Tools.PrintProperties(e.purchasedProduct, 0));

            // Leaves the transaction open with Unity IAP so it is delivered again on a later
            // initialization if it is never confirmed.
            return PurchaseProcessingResult.Pending;
        }

        // Return the first found
        public IProductStoreItem GetGlobalProductByType(ClientProductType productType)
        {
            // Searches shop 0's Items list, and gives null when shop 0 is not loaded, since
            // GetProductsByShopId then returns an empty list.
            return GetProductsByShopId(0).FirstOrDefault(i => i.Type == productType);
        }

        public void GetGlobalShopData()
        {
            _processActionService.GetShopDataAction(0);
        }

        /// <summary>
        /// Searches AllItems rather than Items, so it can find items that GetProductsByShopId would
        /// not return; it gives null for an unknown shop or id.
        /// </summary>
        public IProductStoreItem GetProductById(long id, int shopId)
        {
            return GetAllProductsByShopId(shopId).FirstOrDefault(i => i.Id == id);
        }

        /// <summary>
        /// An unknown shop id logs an error and returns a fresh empty list, not null.
        /// </summary>
        public List<IProductStoreItem> GetProductsByShopId(int shopId)
        {
            if (_shopDictionary.ContainsKey(shopId))
            {
                return _shopDictionary[shopId].Items;
            }
            else
            {
                SLogger.LogError(SLogger.LogComponents.Store, $"Missing Store in dictionary with id: {shopId}");

                return new List<IProductStoreItem>();
            }
        }

        public void GetShopData(int shopId)
        {
            _processActionService.GetShopDataAction(shopId);
        }

        public bool HasShop(int shopId)
        {
            return _shopDictionary.ContainsKey(shopId);
        }

        /// <summary>
        /// Unity IAP reports the result later through ProcessPurchase or OnPurchaseFailed.
        /// </summary>
        public void InAppPurchase(string id)
        {
            LastPurchaseSucceeded = false;

            if (_unityStoreController == null)
            {
                SLogger.LogError(SLogger.LogComponents.Store, "Biller isn't initialized");

                // Before billing has initialized, the call is turned into an immediate
                // PurchasingUnavailable failure, which raises AppStorePurchaseFailed.
                ProcessAppStoreFailedPurchase(id, PurchaseFailureReason.PurchasingUnavailable);

                return;
            }

            _unityStoreController.InitiatePurchase(id);
        }

        /// <summary>
        /// Resends every saved receipt once; the retry timer calls the same method when it fires.
        /// </summary>
        public void InitiateProcessDeferredInAppPurchases()
        {
            ProcessDeferredPurchases();
        }

        /// <summary>
        /// The shop version is sent with the request so the server can check it against its current
        /// shop; quantity is forwarded unchanged, including the int.MinValue default.
        /// </summary>
        public void Purchase(IProductStoreItem product, int quantity = int.MinValue)
        {
            _processActionService.PurchaseAction(product.ShopId, product.Id, product.ShopVersion, quantity);
        }

        public void Reward(IRewardStoreItem type)
        {
            _rewardService.PerformAction(type);
        }

        #endregion Methods

        #region Handlers

        /// <summary>
        /// Rebuilds rewards and fake purchases on every update, but re-syncs Purchased flags only
        /// once the global shop 0 has been loaded.
        /// </summary>
        private void AccountOnUpdated()
        {
            InitializeFakePurchases();

            // A Purchased flag becomes true only if the account holds a purchase whose product_id
            // matches the item's ProductId.
            if (_shopDictionary.ContainsKey(0))
            {
                foreach (KeyValuePair<int, ShopModel> item in _shopDictionary)
                {
                    int shopId = item.Key;
                    List<IProductStoreItem> itemItems = item.Value.AllItems;
                    foreach (IProductStoreItem storeItem in itemItems)
                    {
                        bool purchased = _account.Purchases.Any(i => storeItem.ProductId == i.product_id);

                        // Shop-0 packs already marked purchased are left alone, because
                        // UpdateProducts can mark a pack purchased when all its skins are bought
                        // even though the account holds no purchase for the pack itself.
                        if (shopId == 0 && storeItem.Type == ClientProductType.Pack && storeItem.Purchased)
                        {
                            continue;
                        }

                        storeItem.Purchased = purchased;

                        // Re-applies the ads state each time, so a remove-ads item that is no
                        // longer in the account turns ads back on.
                        if (storeItem.Type == ClientProductType.RemoveAds)
                        {
                            SetRemoveAdsProductState(storeItem.Purchased);
                        }
                    }
                }

                OnUpdated();
            }
        }

        private void EventServiceOnApplicationQuit()
        {
            // The timer may be null when no retry is pending.
            _timer?.Stop();
        }

        /// <summary>
        /// Runs when the item set reports new localization, so that every kind of item held here
        /// can re-read its name.
        /// </summary>
        private void ItemSetOnItemsLocalizationUpdated()
        {
            foreach (IFakeInAppPurchaseStoreItem fakePurchase    in FakePurchases) fakePurchase   .SetName();
            foreach (IInAppPurchaseStoreItem        purchase     in Purchases    ) purchase       .SetName();
            foreach (IRewardStoreItem               rewardItem   in Rewards      ) rewardItem     .SetName();
            foreach (ShopModel                      shopModel    in _shopDictionary .Values)
            foreach (IProductStoreItem              productItems in shopModel.AllItems) productItems.SetName();
        }

        /// <summary>
        /// Only failures of reward-task actions are handled here; purchase failures arrive through
        /// their own events.
        /// </summary>
        private void ProcessEventServiceOnActionFailed(ActionError actionError, pMessage.Type type)
        {
            if (type != pMessage.Type.REWARD_TASK_ACTION)
            {
                return;
            }

            RewardService.FailReason failReason;
            // An already-accepted activity is reported as Duplicate, and any other error is
            // reported as InternalError.
            if (actionError == ActionError.RewardedActivityAlreadyAccepted)
            {
                failReason = RewardService.FailReason.Duplicate;
            }
            else
            {
                failReason = RewardService.FailReason.InternalError;
            }

            OnRewardFailed(failReason);
        }

        /// <summary>
        /// The receipt must be one that ProcessPurchase saved in DeferredPurchases, since it is
        /// used to find the product id for the event.
        /// </summary>
        private void ProcessEventServiceOnInAppPurchaseFailed(ActionError actionError, string receipt, bool shouldRetry)
        {
            SLogger.LogError(SLogger.LogComponents.Store, $"OnInAppPurchaseFailed [error:{actionError} receiptId:{receipt} shouldRetry:{shouldRetry}]", true);

            var productId = this._optionsService.Options.DeferredPurchases[receipt];
            if (shouldRetry)
            {
                // A retryable failure keeps the receipt and starts one shared timer, whose
                // interval comes from the settings in milliseconds; later retryable failures reuse
                // the running timer.
                if (_timer == null)
                {
                    _timer = new Timer(_toolsService.SetupProtocolSettings.PurchaseValidationRetryInterval);
                    _timer.Elapsed += TimerOnElapsed;
                    _timer.Start();
                }
            }
            else
            {
                // A non-retryable failure drops the receipt, so it is never resent.
                this._optionsService.Options.DeferredPurchases.Remove(receipt);
                _optionsService.SetDeferredPurchases(this._optionsService.Options.DeferredPurchases);
            }

            // The product id stored alongside the receipt is what subscribers receive as the first
            // argument.
            this.OnInAppPurchaseFailed(productId, actionError, shouldRetry);
        }

        /// <summary>
        /// Called once per receipt with every product id the server credited for it; the receipt is
        /// removed from the saved deferred purchases at the end.
        /// </summary>
        private void ProcessEventServiceOnInAppPurchaseSucceeded(string receipt, List<int> productIds)
        {
            LastPurchaseSucceeded = true;

            // With no product ids, subscribers still get a success, but with a null item.
            if (productIds.Count == 0)
            {
                SLogger.Log(SLogger.LogComponents.Store, () => $"OnInAppPurchaseSucceeded !(productIds.Count == 0)! [receiptId:{receipt}]");

                OnInAppPurchaseSuccess(null);
            }
            else
            {
                foreach (int productId in productIds)
                {
                    SLogger.Log(SLogger.LogComponents.Store, () => $"OnInAppPurchaseSucceeded [receiptId:{receipt} productId:{productId}]");

                    IInAppPurchaseStoreItem purchase = Purchases.FirstOrDefault(p => p.Id == productId);

                    OnInAppPurchaseSuccess(purchase);

                    // A receipt resent by ProcessDeferredPurchases also raises
                    // DeferredInAppSucceeded with the product name; it leaves the processing list
                    // here, so with several product ids this runs only for the first.
                    if (this._processingDeferredPurchases.Contains(receipt))
                    {
                        string sku = this._optionsService.Options.DeferredPurchases[receipt];
                        this._processingDeferredPurchases.Remove(receipt);

                        IInAppPurchaseStoreItem def = Purchases.FirstOrDefault(p => p.SKU == sku);
                        if (def != null)
                        {
                            OnDeferredInAppSucceeded(def.Name);
                        }



                        // The timer is stopped once no resent receipt is still waiting for an
                        // answer.
                        if (this._processingDeferredPurchases.Count == 0)
                        {
                            _timer?.Stop();
                            this._timer = null;
                        }
                    }

                    if (purchase == null)
                    {
                        SLogger.LogWarning(SLogger.LogComponents.Store, () => $"There is no purchase with such id: {productId}");
                    }
                    else
                    {
                        // Purchases marked as iOS-deferred are cleared from the persisted set and
                        // reported as Processed.
                        if(_optionsService.Options.IOSDeferredPurchases.Contains(purchase.SKU))
                        {
                            _optionsService.Options.IOSDeferredPurchases.Remove(purchase.SKU);
                            _optionsService.SetIOSDeferredPurchases(_optionsService.Options.IOSDeferredPurchases);

                            OnIOSInAppDeferred(purchase, DeferredState.Processed);
                        }


                        const string messageName = "ExchangeSucceeded";
                        var parameters = new Dictionary<string, string>
                        {
                            { "ExchangeType", "Coins" },
                            { "ExchangeKey", purchase.RevenueAmount + " coins" },
                        };


                        AnalyticsWrapper.LogEventWithParameters(messageName, parameters);
                    }
                }
            }



            // Runs whether or not a product matched, so the server's success always ends retries
            // for this receipt.
            this._optionsService.Options.DeferredPurchases.Remove(receipt);
            _optionsService.SetDeferredPurchases(this._optionsService.Options.DeferredPurchases);
        }

        /// <summary>
        /// Stores the new in-app list and starts Unity IAP again, which calls OnInitialized once
        /// more with the new products.
        /// </summary>
        private void ProcessEventServiceOnProductsUpdated(List<pInapp> pProducts)
        {
            _toolsService.SetupProtocolSettings.UpdateProducts(pProducts);
            InitializeBiller();
        }

        private void ProcessEventServiceOnRewardActivitySucceeded(long rewardCoins)
        {
            OnRewardSuccess(rewardCoins);
        }

        /// <summary>
        /// Builds and caches a shop from server data; a second event for the same shop id replaces
        /// the earlier model.
        /// </summary>
        private void ProcessEventServiceOnShopDataEvent(pShopDataEvent shopDataEvent)
        {
            // The daily bonus shop is never cached, so HasShop and the lookups treat it as
            // unknown.
            if (shopDataEvent.shop_id == _toolsService.SetupProtocolSettings.DailyBonusShopId)
            {
                return;
            }

            List<IProductStoreItem> items = InitializeProducts(shopDataEvent);

            if (!_shopDictionary.ContainsKey(shopDataEvent.shop_id))
            {
                _shopDictionary.Add(shopDataEvent.shop_id, new ShopModel(shopDataEvent, items));
            }
            else
            {
                _shopDictionary[shopDataEvent.shop_id] = new ShopModel(shopDataEvent, items);
            }

            // Shop 0 is the global shop, and its items, which include the default skin pack, are
            // handed to the skin service.
            if (shopDataEvent.shop_id == 0)
            {
                _skinService.Initialize(items, false);
            }

            OnShopDataReceived(shopDataEvent.shop_id);
        }

        /// <summary>
        /// Ignored, apart from a log entry, when the shop is not cached; subscribers then get no
        /// event.
        /// </summary>
        private void ProcessServiceOnPurchaseFailed(ActionError actionError, int shopId, long purchaseId,
                                                    int availableInventorySpace)
        {
            if (!GetProductItems(shopId, out List<IProductStoreItem> items))
            {
                return;
            }

            SLogger.Log(SLogger.LogComponents.Store, () => $"OnPurchaseFailedEvent [shopId: {shopId}; error: {actionError}; purchaseId:{purchaseId}]");

            // Matched against AllItems, so the failed purchase can be any item the shop model
            // holds.
            IProductStoreItem product = items.FirstOrDefault(p => p.Id == purchaseId);
            if (product == null)
            {
                SLogger.LogError(SLogger.LogComponents.Store, $"ProcessServiceOnPurchaseFailed: can't find product with id {purchaseId} in store with id {shopId}");

                return;
            }

            OnPurchaseFailed(product, actionError, availableInventorySpace);
        }

        /// <summary>
        /// Marks the product purchased, updates derived state such as the ads state or a completed
        /// skin pack, then raises PurchaseSuccess and logs analytics.
        /// </summary>
        private void ProcessServiceOnPurchaseSucceeded(int shopId, long purchaseId)
        {
            SLogger.Log(SLogger.LogComponents.Store, () => $"OnPurchaseSucceededEvent [shopId: {shopId}; purchaseId: {purchaseId}]");

            if (!GetProductItems(shopId, out List<IProductStoreItem> items))
            {
                return;
            }

            IProductStoreItem product = items.FirstOrDefault(p => p.Id == purchaseId);
            if (product == null)
            {
                SLogger.LogError(SLogger.LogComponents.Store, $"ProcessServiceOnPurchaseSucceeded: can't find product with id {purchaseId} in store with id {shopId}");

                return;
            }

            // Set before UpdateProducts, because the pack check there needs this skin already
            // counted as purchased.
            product.Purchased = true;
            UpdateProducts(shopId, product);

            OnPurchaseSuccess(product);

            const string messageName = "ExchangeSucceeded";
            var parameters = new Dictionary<string, string>
            {
                { "ExchangeType", product.Type.ToString() },
                { "ExchangeKey",  product.Key},
            };


            AnalyticsWrapper.LogEventWithParameters(messageName, parameters);
        }

        /// <summary>
        /// Reward failures from the reward service and from the server both go out through the same
        /// RewardFailed event.
        /// </summary>
        private void RewardServiceOnActionFailed(RewardService.FailReason failReason)
        {
            SLogger.Log(SLogger.LogComponents.Store, () => $"StoreServiceOnRewardFailed [reason: {failReason}]");

            OnRewardFailed(failReason);
        }

        /// <summary>
        /// A successful local reward action, such as a watched video, is then claimed from the
        /// server; its coins come back through RewardActivitySucceeded.
        /// </summary>
        private void RewardServiceOnActionSucceeded(RewardStoreItemType type)
        {
            SLogger.Log(SLogger.LogComponents.Store, () => $"StoreServiceOnRewardSuccess [type: {type}]");

            if (type == RewardStoreItemType.None)
            {
                SLogger.LogError("Something went wrong. rewardStoreItemType can't be RewardStoreItemType.None!");
            }

            // The cast relies on RewardStoreItemType and pPayableTaskType having matching numeric
            // values; None is logged but still sent.
            _processActionService.RewardedActivityAction((pPayableTaskType)type);
        }

        /// <summary>
        /// Runs on each interval until ProcessDeferredPurchases finds no saved receipts and stops
        /// the timer.
        /// </summary>
        private void TimerOnElapsed(object sender, ElapsedEventArgs elapsedEventArgs)
        {
            ProcessDeferredPurchases();
        }

        /// <summary>
        /// Unsubscribes first, so the settings event starts billing only once.
        /// </summary>
        private void ToolsServiceOnProtocolSettingsInitialized()
        {
            _toolsService.ProtocolSettingsInitialized -= ToolsServiceOnProtocolSettingsInitialized;

            SLogger.Log(SLogger.LogComponents.Store, () => "Protocol settings are initialized. Initializing purchases.");

            InitializeInAppPurchases();
        }

        #endregion Handlers

        #region Private

        #region Private fields

        /// <summary>
        /// Receipts resent by ProcessDeferredPurchases that are still waiting for a server answer;
        /// a receipt is removed when its success arrives.
        /// </summary>
        private readonly List<string> _processingDeferredPurchases = new List<string>();

        /// <summary>
        /// Server shops keyed by shop id, with 0 as the global shop; the daily bonus shop is never
        /// added.
        /// </summary>
        private readonly Dictionary<int, ShopModel> _shopDictionary = new Dictionary<int, ShopModel>();


        private readonly IAccount _account;
        private readonly IAdsManager _adsManager;
        private readonly IGenericFactory<IItemSet> _itemSetFactory;

        private readonly IProcessActionService _processActionService;
        /// <summary>
        /// Created once in the constructor and added to shop 0 on every rebuild.
        /// </summary>
        private readonly IDefaultProductStoreItem _rentChunkStoreItem;
        private readonly IRewardService _rewardService;
        private readonly ISkinService _skinService;
        private readonly IStoreItemFactory _storeItemFactory;
        private readonly IToolsService _toolsService;
        /// <summary>
        /// Built with the store tangle data and the application identifier; Validate uses it to
        /// check receipts on device platforms.
        /// </summary>
        private readonly CrossPlatformValidator _validator = new CrossPlatformValidator(GooglePlayTangle.Data(), AppleTangle.Data(), Application.identifier);
        private IItemSet _itemSet;
        private readonly IOptionsService _optionsService;
        /// <summary>
        /// Non-null only while retrying failed or deferred receipts.
        /// </summary>
        private Timer _timer;

        private IStoreController _unityStoreController;
        /// <summary>
        /// Created on first use by ProcessShopData, and its localization event is subscribed once
        /// at that point.
        /// </summary>
        private IItemSet ItemSet
        {
            get
            {
                if (_itemSet == null)
                {
                    _itemSet = _itemSetFactory.Create();
                    _itemSet.ItemsLocalizationUpdated += ItemSetOnItemsLocalizationUpdated;
                }
                return _itemSet;
            }
        }

        #endregion

        /// <summary>
        /// Same as GetProductsByShopId but returns AllItems, which the private lookups and the
        /// account sync use.
        /// </summary>
        private List<IProductStoreItem> GetAllProductsByShopId(int shopId)
        {
            if (_shopDictionary.ContainsKey(shopId))
            {
                return _shopDictionary[shopId].AllItems;
            }
            else
            {
                SLogger.LogError(SLogger.LogComponents.Store, $"Missing Store in dictionary with id: {shopId}");

                return new List<IProductStoreItem>();
            }
        }

        /// <summary>
        /// Returns false with an empty list for unknown shops, so callers can stop without a null
        /// check.
        /// </summary>
        private bool GetProductItems(int storeId, out List<IProductStoreItem> items)
        {
            if (!_shopDictionary.ContainsKey(storeId))
            {
                SLogger.LogError(SLogger.LogComponents.Store, $"Can't find store id: {storeId}");

                items = new List<IProductStoreItem>();
                return false;
            }
            items = _shopDictionary[storeId].AllItems;

            return true;
        }

        /// <summary>
        /// Every server SKU is registered as a consumable, so the store lets the same product be
        /// bought again.
        /// </summary>
        private void InitializeBiller()
        {
            StandardPurchasingModule module = StandardPurchasingModule.Instance();
            // Sets how the fake store behaves when running in the editor.
            module.useFakeStoreUIMode = FakeStoreUIMode.StandardUser;

            ConfigurationBuilder builder = ConfigurationBuilder.Instance(module);
            foreach (pInapp pInapp in _toolsService.SetupProtocolSettings.Inapps)
            {
                builder.AddProduct(pInapp.sku, ProductType.Consumable);
            }

            // Unity IAP calls back OnInitialized or OnInitializeFailed on this object.
            UnityPurchasing.Initialize(this, builder);
        }

        /// <summary>
        /// The single FreeCoins fake purchase is offered only while at least one reward activity
        /// exists.
        /// </summary>
        private void InitializeFakePurchases()
        {
            PopulateRewards();
            FakePurchases.Clear();
            if (Rewards.Count > 0)
            {
                FakePurchases.Add(_storeItemFactory.CreateFakeInAppPurchaseStoreItem(FakePurchaseType.FreeCoins));
            }
        }

        /// <summary>
        /// An empty or null in-app list means the protocol settings have not arrived yet, so
        /// billing waits for their event instead of starting with no products.
        /// </summary>
        private void InitializeInAppPurchases()
        {
            List<pInapp> inapps = _toolsService.SetupProtocolSettings.Inapps;
            if (inapps == null || inapps.Count == 0)
            {
                _toolsService.ProtocolSettingsInitialized += ToolsServiceOnProtocolSettingsInitialized;
                SLogger.Log(SLogger.LogComponents.Store, () => "ProtocolSettings.Purchases is empty! Waiting for protocol settings to be initialized.");
            }
            else
            {
                InitializeBiller();
            }
        }

        /// <summary>
        /// Shop 0 starts with the local default pack and rent-chunk item, and the server's
        /// top-level items follow.
        /// </summary>
        private List<IProductStoreItem> InitializeProducts(pShopDataEvent shopDataEvent)
        {
            var items = new List<IProductStoreItem>();

            // Base skin pack
            if (shopDataEvent.shop_id == 0)
            {
                items.Add(DefaultSkinPack);
                items.Add(_rentChunkStoreItem);
            }

            List<pShopItem> pShopItems = shopDataEvent.shop;
            items.AddRange(ProcessShopData(shopDataEvent, pShopItems, null));

            return items;
        }

        /// <summary>
        /// The same local-copy pattern as OnIOSInAppDeferred is used by every event raiser below.
        /// </summary>
        private void OnCoinsStoreReady()
        {
            Action handler = CoinsStoreReady;
            if (handler != null)
                handler();
        }

        private void OnDeferredInAppSucceeded(string name)
        {
            Action<string> handler = DeferredInAppSucceeded;
            if (handler != null)
                handler(name);
        }

        private void OnShopDataReceived(int shopId)
        {
            Action<int> handler = ShopDataReceived;
            if (handler != null)
                handler(shopId);
        }

        /// <summary>
        /// Rebuilt from the account's rewarded activities each time the account updates.
        /// </summary>
        private void PopulateRewards()
        {
            Rewards.Clear();

            foreach (pPayableTask rewardedActivity in _account.RewardedActivities)
            {
                RewardStoreItemType type = rewardedActivity.type.ToRewardStoreItemType();
                // Activities that map to the unknown types are logged and skipped.
                if (type == RewardStoreItemType.UnknownPayableTask1 || 
                    type == RewardStoreItemType.UnknownPayableTask2 || 
                    type == RewardStoreItemType.UnknownPayableTask3)
                {
                    SLogger.LogError("UnknownPayableTask in StoreService");
                    continue;
                }

                Rewards.Add(_storeItemFactory.CreateRewardStoreItem(rewardedActivity, rewardedActivity.reward_coins));
            }

            // Rewarded ads are turned off when no reward is a rewarded video, which includes
            // having no rewards at all.
            if (Rewards.All(r => r.RewardStoreItemType != RewardStoreItemType.RewardedVideo))
            {
                _adsManager.DisableRewarded();
            }
        }

        /// <summary>
        /// Called for store failures and for purchases attempted before billing initialized; the
        /// purchase is null when no product has this SKU.
        /// </summary>
        private void ProcessAppStoreFailedPurchase(string id, PurchaseFailureReason reason)
        {
            IInAppPurchaseStoreItem purchase = Purchases.FirstOrDefault(p => p.SKU == id);

            switch (reason)
            {
                // Hard failures also clear a pending iOS-deferred SKU and report it as Failed.
                case PurchaseFailureReason.PurchasingUnavailable:
                case PurchaseFailureReason.ProductUnavailable:
                case PurchaseFailureReason.SignatureInvalid:
                case PurchaseFailureReason.PaymentDeclined:

                    SLogger.LogError(SLogger.LogComponents.Store, $"OnPurchaseFailed [item: {id}; reason: {reason}]");

                    if (_optionsService.Options.IOSDeferredPurchases.Contains(id))
                    {
                        _optionsService.Options.IOSDeferredPurchases.Remove(id);
                        _optionsService.SetIOSDeferredPurchases(_optionsService.Options.IOSDeferredPurchases);

                        if (purchase != null)
                        {
                            OnIOSInAppDeferred(purchase, DeferredState.Failed);
                        }
                    }

                    OnAppStorePurchaseFailed(purchase);
                    break;

                // A second purchase while one is pending is logged as an error and still reported
                // as a failure.
                case PurchaseFailureReason.ExistingPurchasePending:
                    SLogger.LogError(SLogger.LogComponents.Store, "This shouldn't happen. UI-ka must be locked down during purchase");
                    OnAppStorePurchaseFailed(purchase);
                    break;

                case PurchaseFailureReason.DuplicateTransaction:
                    OnAppStorePurchaseFailed(purchase);
                    break;
                // Any reason not listed above, such as the user cancelling, is reported as a
                // cancellation rather than a failure.
                default:
                    SLogger.Log(SLogger.LogComponents.Store, () => "OnPurchaseCancelled " + id);
                    OnInAppPurchaseCanceled();
                    break;
            }
        }

        /// <summary>
        /// Resends every saved receipt to the server each call; answers arrive through the
        /// InAppPurchase success and failure handlers.
        /// </summary>
        private void ProcessDeferredPurchases()
        {
            if (this._optionsService.Options.DeferredPurchases.Count > 0)
            {
                // Receipts are added to the processing list only once, so repeated timer ticks do
                // not duplicate them.
                foreach (KeyValuePair<string, string> child in this._optionsService.Options.DeferredPurchases)
                {
                    if (!_processingDeferredPurchases.Contains(child.Key))
                    {
                        _processingDeferredPurchases.Add(child.Key);
                    }

                    this._processActionService.InAppPurchaseAction(child.Key);

                    // A blank receipt is still sent, but is also reported as a problem together
                    // with its product id.
                    if (child.Key.Trim() == string.Empty)
                    {
                        ProblemReportSender.SendReportAProblem("Empty receipt for purchase: " + child.Value);
                    }
                }
            }
            else if (_timer != null)
            {
                // With no saved receipts left, the timer is stopped, detached and dropped so a
                // later retryable failure can create a new one.
                _timer.Stop();
                _timer.Elapsed -= TimerOnElapsed;
                _timer = null;
            }
        }

        /// <summary>
        /// Builds items recursively; for a nested level the children are attached to the parent and
        /// an empty list is returned, so only top-level items reach the caller.
        /// </summary>
        private List<IProductStoreItem> ProcessShopData(pShopDataEvent shopDataEvent, List<pShopItem> pShopItems, IProductStoreItem parent)
        {
            var storeItems = new List<IProductStoreItem>();
            // Ownership flows down: every item under a purchased parent counts as purchased,
            // except remove-ads, which checks the account alone.
            bool parentPurchased = parent != null && parent.Purchased;
            foreach (pShopItem shopItem in pShopItems)
            {
                IProductStoreItem productStoreItem = null;
                switch (shopItem.type)
                {
                    case pProductType.REMOVE_ADS:
                        // Building a remove-ads item also applies its ads state right away.
                        bool purchased = _account.Purchases.Any(p => p.product_id == shopItem.product_id);
                        productStoreItem = _storeItemFactory.CreateProductStoreItem(shopItem, purchased, shopDataEvent.shop_id, shopDataEvent.shop_version, parent);

                        SetRemoveAdsProductState(purchased);

                        break;

                    case pProductType.PACK:
                        // A pack also counts as purchased when the account owns every subitem; for
                        // example, owning 3 of 3 skins marks it owned, 2 of 3 does not, and a pack
                        // with no subitems counts as owned.
                        purchased = parentPurchased || _account.Purchases.Any(p => p.product_id == shopItem.product_id);

                        if (!purchased)
                        {
                            purchased = true;
                            
                            // Purchased if all SubItems purchased
                            foreach (pShopItem sItem in shopItem.subitems)
                            {
                                if(_account.Purchases.Any(p => p.product_id == sItem.product_id))
                                    continue;

                                purchased = false;
                                break;
                            }
                        }

                        productStoreItem = _storeItemFactory.CreateProductStoreItem(shopItem, purchased, shopDataEvent.shop_id, shopDataEvent.shop_version, parent);
                        // The pack's children are built with the pack as parent; the nested call
                        // attaches them and adds nothing at this level.
                        storeItems.AddRange(ProcessShopData(shopDataEvent, shopItem.subitems, productStoreItem));
                        break;

                    case pProductType.SKIN:
                        purchased = parentPurchased || _account.Purchases.Any(p => p.product_id == shopItem.product_id);
                        productStoreItem = _storeItemFactory.CreateProductStoreItem(shopItem, purchased, shopDataEvent.shop_id, shopDataEvent.shop_version, parent);
                        break;

                    case pProductType.INVENTORY_ITEM:
                        // Inventory items need their item data and a matching entry in the item
                        // set, and are skipped otherwise.
                        if (shopItem.item == null)
                        {
                            SLogger.LogError(SLogger.LogComponents.Store, $"pShopItem.item is null in: {shopItem.name}");
                            break;
                        }

                        // Skipped when the item set has no entry for this type, which is logged
                        // except for type 6000.
                        Item item = ItemSet[shopItem.item.type];
                        if (item == null)
                        {
                            if (shopItem.item.type != 6000) {
                                SLogger.LogError(SLogger.LogComponents.Store, $"ItemSet missing item with id: {shopItem.item.type}");
                            }
                        }
                        else
                        {
                            productStoreItem = _storeItemFactory.CreateInventoryProductStoreItem(shopItem, item, shopDataEvent.shop_id, shopDataEvent.shop_version, parent);
                        }
                        break;

                    default:
                        SLogger.LogError(SLogger.LogComponents.Store, $"There is unknown pProductType: {shopItem.type}");
                        break;
                }

                if (productStoreItem != null)
                {
                    storeItems.Add(productStoreItem);
                }
            }

            // Nested levels return an empty list so the children are reachable only through the
            // parent.
            if (parent != null)
            {
                parent.SetSubItems(storeItems);

                return new List<IProductStoreItem>();
            }

            return storeItems;
        }

        /// <summary>
        /// Ads are turned on exactly when remove-ads is not purchased, and the account flag is kept
        /// in step.
        /// </summary>
        private void SetRemoveAdsProductState(bool purchased)
        {
            _adsManager.SetAdsState(!purchased);
            _account.RemoveAdsPurchased = purchased;
        }

      

        /// <summary>
        /// Derives state from a newly purchased item: the ads state for remove-ads, or the parent
        /// pack for a skin.
        /// </summary>
        private void UpdateProducts(int shopId, IProductStoreItem storeItem)
        {
            if (!_shopDictionary.ContainsKey(shopId))
            {
                SLogger.LogError(SLogger.LogComponents.Store, $"Missing Store in dictionary with id: {shopId}");

                return;
            }

            List<IProductStoreItem> items = _shopDictionary[shopId].AllItems;

            SLogger.Log(SLogger.LogComponents.Store, () => $"{storeItem.Name} purchased");

            switch (storeItem.Type)
            {
                case ClientProductType.RemoveAds:
                    SetRemoveAdsProductState(storeItem.Purchased);
                    break;

                case ClientProductType.Skin:
                    // When every item sharing this skin's parent is purchased, the parent pack is
                    // marked purchased; for example, buying the last of 3 skins completes the
                    // pack.
                    if (items.Where(t => t.Parent == storeItem.Parent)
                             .All(p => p.Purchased))
                    {
                        SLogger.Log(SLogger.LogComponents.Store, () => "Bingo! Full skin pack!");

                        items.First(e => e.Id == storeItem.Parent.Id).Purchased = true;
                    }
                    break;
            }
        }

        /// <summary>
        /// Throws IAPSecurityException for an invalid receipt, which ProcessPurchase catches; on
        /// other platforms no check is made.
        /// </summary>
        private void Validate(string unityIapReceipt)
        {
            // Only Android, iPhone and macOS player builds are validated; the editor and other
            // platforms pass every receipt.
            if (Application.platform == RuntimePlatform.Android ||
                Application.platform == RuntimePlatform.IPhonePlayer ||
                Application.platform == RuntimePlatform.OSXPlayer)
            {
                _validator.Validate(unityIapReceipt);
                foreach (IPurchaseReceipt productReceipt in _validator.Validate(unityIapReceipt))
                {
                    var receipt = productReceipt;
                    SLogger.Log(SLogger.LogComponents.Store, () => receipt.productID);
                    SLogger.Log(SLogger.LogComponents.Store, () => receipt.purchaseDate.ToString());
                    SLogger.Log(SLogger.LogComponents.Store, () => receipt.transactionID);

                    var google = receipt as GooglePlayReceipt;
                    if (google != null)
                    {
                        SLogger.Log(SLogger.LogComponents.Store, () => google.purchaseState.ToString());
                        SLogger.Log(SLogger.LogComponents.Store, () => google.purchaseToken);
                    }

                    var apple = receipt as AppleInAppPurchaseReceipt;
                    if (apple != null)
                    {
                        SLogger.Log(SLogger.LogComponents.Store, () => apple.originalTransactionIdentifier);
                        SLogger.Log(SLogger.LogComponents.Store, () => apple.cancellationDate.ToString());
                        SLogger.Log(SLogger.LogComponents.Store, () => apple.quantity.ToString());
                    }
                }
            }
        }

        #region Events

        /// <summary>
        /// The item is null when the failed SKU was not among the shown purchases.
        /// </summary>
        private void OnAppStorePurchaseFailed(IInAppPurchaseStoreItem item)
        {
            Action<IInAppPurchaseStoreItem> handler = AppStorePurchaseFailed;
            if (handler != null)
                handler(item);
        }

        private void OnInAppPurchaseCanceled()
        {
            Action handler = InAppPurchaseCanceled;
            if (handler != null)
                handler();
        }

        /// <summary>
        /// The first argument is the product id that ProcessPurchase saved next to the receipt.
        /// </summary>
        private void OnInAppPurchaseFailed(string itemSKU, ActionError actionError, bool shouldRetry)
        {
            Action<string, ActionError, bool> handler = InAppPurchaseFailed;
            if (handler != null)
                handler(itemSKU, actionError, shouldRetry);
        }

        /// <summary>
        /// Can be raised with null, either for a success with no product ids or for an id not found
        /// in Purchases.
        /// </summary>
        private void OnInAppPurchaseSuccess(IInAppPurchaseStoreItem item)
        {
            Action<IInAppPurchaseStoreItem> handler = InAppPurchaseSuccess;
            if (handler != null)
                handler(item);
        }

        private void OnPurchaseFailed(IProductStoreItem item, ActionError error, int availableInventorySpace)
        {
            Action<IProductStoreItem, ActionError, int> handler = PurchaseFailed;
            if (handler != null)
            {
                handler(item, error, availableInventorySpace);
            }
        }

        private void OnPurchaseSuccess(IProductStoreItem item)
        {
            Action<IProductStoreItem> handler = PurchaseSuccess;
            if (handler != null)
            {
                handler(item);
            }
        }

        private void OnReady()
        {
            Action handler = Ready;
            if (handler != null)
            {
                handler();
            }
        }

        private void OnRewardFailed(RewardService.FailReason failReason)
        {
            Action<RewardService.FailReason> handler = RewardFailed;
            if (handler != null)
                handler(failReason);
        }

        private void OnRewardSuccess(long rewardCoins)
        {
            Action<long> handler = RewardSuccess;
            if (handler != null)
            {
                handler(rewardCoins);
            }
        }

        /// <summary>
        /// Raised only after an account update re-syncs the shops, never after shop data alone.
        /// </summary>
        private void OnUpdated()
        {
            Action handler = Updated;
            if (handler != null)
            {
                handler();
            }
        }

        #endregion Events

        #endregion Private
    }
}
