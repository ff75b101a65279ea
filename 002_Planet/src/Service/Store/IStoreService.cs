/*
 * Declares the store: per-shop catalogues, coin and in-app purchases, rewards, and deferred iOS
 * purchases. Because it extends Unity IAP's IStoreListener, an implementation must also supply the
 * initialization and purchase callbacks that Unity Purchasing invokes. The purchase and reward
 * methods return void, so their outcomes come back only through the events declared here.
 */
using Planet.Enums.Store;
using Planet.Model.Store;
using Planet.Service.Rewards;
using protocol;
using System;
using System.Collections.Generic;
using UnityEngine.Purchasing;
using Zenjector.Attributes;

namespace Planet.Service.Store
{
    [Wrappable]
    public interface IStoreService : IStoreListener
    {
        event Action<IInAppPurchaseStoreItem> AppStorePurchaseFailed;

        event Action CoinsStoreReady;

        event Action<string> DeferredInAppSucceeded;

        event Action InAppPurchaseCanceled;

        /// <summary>
        /// Carries a string, an ActionError and a bool. PurchaseFailed instead carries the store
        /// item, an ActionError and an int.
        /// </summary>
        event Action<string, ActionError, bool> InAppPurchaseFailed;

        event Action<IInAppPurchaseStoreItem> InAppPurchaseSuccess;

        event Action<IInAppPurchaseStoreItem, DeferredState> IOSInAppDeferred;

        event Action<IProductStoreItem, ActionError, int> PurchaseFailed;

        event Action<IProductStoreItem> PurchaseSuccess;

        event Action Ready;

        event Action<RewardService.FailReason> RewardFailed;

        event Action<long> RewardSuccess;

        event Action<int> ShopDataReceived;

        event Action Updated;

        bool CoinsStoreIsReady { get; }

        IProductStoreItem DefaultSkinPack { get; }

        List<IFakeInAppPurchaseStoreItem> FakePurchases { get; }

        bool LastPurchaseSucceeded { get; }

        List<IInAppPurchaseStoreItem> Purchases { get; }

        bool RemoveAdsWithAnyPurchase { get; }

        List<IRewardStoreItem> Rewards { get; }

        IProductStoreItem GetGlobalProductByType(ClientProductType productType);

        void GetGlobalShopData();

        /// <summary>
        /// Products are looked up by both product id and shop id, matching the per-shop GetShopData
        /// and HasShop calls.
        /// </summary>
        IProductStoreItem GetProductById(long id, int shopId);

        List<IProductStoreItem> GetProductsByShopId(int shopId);

        void GetShopData(int shopId);

        bool HasShop(int shopId);

        void InAppPurchase(string id);

        void InitiateProcessDeferredInAppPurchases();

        /// <summary>
        /// Omitting quantity passes int.MinValue rather than a count such as 1.
        /// </summary>
        void Purchase(IProductStoreItem product, int quantity = int.MinValue);

        void Reward(IRewardStoreItem type);

        void Reset();
    }
}
