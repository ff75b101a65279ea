/*
 * Declares the store view contract: showing global, in-app and per-shop stores, buying by product,
 * by product type or by cost, and reporting closes and the store types shown.
 */
using System;
using Planet.Enums;
using Planet.Enums.Store;
using Planet.Enums.View;
using Planet.Enums.View.Store;
using Planet.Model.Store;

namespace Planet.Controller.Store
{
    public interface IStoreController : IInteractableViewController
    {
        event Action<StoreControllerActionType> Closed;
        event Action<StoreType> StoreTypeShown;

        StoreType CurrentStoreType { get; }

        void SetGameType(GameType? gameType);
        void SetGetItemCountFunc(Func<short, short, bool, int> getItemCountFunc);

        void ShowAndPurchaseInApp(long cost);

        void ShowAndPurchaseProduct(IProductStoreItem product);

        void ShowAndPurchaseProductType(ClientProductType productType);

        void ShowGlobalProductStore();

        /// <summary>
        /// quitFromStore defaults to true, so ShowInAppStore() passes true.
        /// </summary>
        void ShowInAppStore(bool quitFromStore = true);

        void ShowProductStore(int shopId, string shopName);

        void Update();
    }
}
