/*
 * Creates shop entries. Each method resolves the requested interface from the Zenject container
 * and calls its Initialize with the given data before returning it. Callers therefore always
 * receive items that are already initialized, and whether an instance is new or shared follows the
 * container's bindings.
 */
using System.Runtime.CompilerServices;
using Planet.Enums.Store;
using Planet.Model.Map.Item;
using Planet.Model.Store;
using protocol;
using UnityEngine.Purchasing;
using Zenject;

namespace Planet.Model.Factory
{
    internal class StoreItemFactory : IStoreItemFactory
    {
        private readonly DiContainer _kernel;

        public StoreItemFactory(DiContainer kernel)
        {
            _kernel = kernel;
        }

        /// <summary>
        /// The id, key, parent item and client product type go unchanged into Initialize.
        /// </summary>
        public IDefaultProductStoreItem CreateDefaultProductStoreItem(int id, string key, IProductStoreItem parentId, ClientProductType type)
        {
            IDefaultProductStoreItem item = _kernel.Resolve<IDefaultProductStoreItem>();

            item.Initialize(id, key, parentId, type);

            return item;
        }

        public IFakeInAppPurchaseStoreItem CreateFakeInAppPurchaseStoreItem(FakePurchaseType fakePurchaseType)
        {
            var fakeInAppPurchaseStoreItem = _kernel.Resolve<IFakeInAppPurchaseStoreItem>();
            fakeInAppPurchaseStoreItem.Initialize(fakePurchaseType);

            return fakeInAppPurchaseStoreItem;
        }

        /// <summary>
        /// Pairs the server's in-app record with the matching Unity Purchasing Product in one item.
        /// </summary>
        public IInAppPurchaseStoreItem CreateInAppPurchaseStoreItem(pInapp inappPurchase, Product product)
        {
            var item = _kernel.Resolve<IInAppPurchaseStoreItem>();
            item.Initialize(inappPurchase,product);
            return item;
        }

        /// <summary>
        /// The inventory and product variants both pass through the shop id, shop version and
        /// parent item; the inventory variant also carries the game Item it grants.
        /// </summary>
        public IInventoryProductStoreItem CreateInventoryProductStoreItem(pShopItem shopItem, Item item, int shopId, int shopVersion, IProductStoreItem parent)
        {
            var inventoryItem = _kernel.Resolve<IInventoryProductStoreItem>();
            inventoryItem.Initialize(shopItem, item, shopId, shopVersion, parent);

            return inventoryItem;
        }

        public IProductStoreItem CreateProductStoreItem(pShopItem shopItem, bool purchased, int shopId, int shopVersion, IProductStoreItem parent)
        {
            IProductStoreItem item = _kernel.Resolve<IProductStoreItem>();

            item.Initialize(shopItem, purchased, shopId, shopVersion, parent);

            return item;
        }

        /// <summary>
        /// Reward entries carry the rewarded task and a long revenue amount, both passed on
        /// unchanged.
        /// </summary>
        public IRewardStoreItem CreateRewardStoreItem(pPayableTask rewardedActivity,long revenueAmount)
        {
            var item = _kernel.Resolve<IRewardStoreItem>();
            item.Initialize(rewardedActivity, revenueAmount);
            return item;
        }
    }
}
