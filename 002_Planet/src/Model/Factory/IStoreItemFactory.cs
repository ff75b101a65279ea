/*
 * Internal factory that builds each kind of store item: default, fake, in-app purchase, inventory,
 * product and reward items. In-app items combine a protocol pInapp with a Unity Purchasing
 * Product. Shop-backed items carry a shop id, a shop version and a parent IProductStoreItem, so
 * items can nest under a parent product.
 */
using Planet.Enums.Store;
using Planet.Model.Map.Item;
using Planet.Model.Store;
using protocol;
using UnityEngine.Purchasing;

namespace Planet.Model.Factory
{
	internal interface IStoreItemFactory
	{
		IDefaultProductStoreItem CreateDefaultProductStoreItem(
			int id,
			string key,
			IProductStoreItem parentId,
			ClientProductType type);
		IFakeInAppPurchaseStoreItem CreateFakeInAppPurchaseStoreItem(FakePurchaseType fakePurchaseType);
		IInAppPurchaseStoreItem CreateInAppPurchaseStoreItem(
			pInapp inappPurchase,
			Product product);
		IInventoryProductStoreItem CreateInventoryProductStoreItem(
			pShopItem shopItem,
			Item item,
			int shopId,
			int shopVersion,
			IProductStoreItem parent);
		IProductStoreItem CreateProductStoreItem(
			pShopItem shopItem,
			bool purchased,
			int shopId,
			int shopVersion,
			IProductStoreItem parent);
		/// <summary>
		/// Reward items pair a protocol pPayableTask with a coin amount stored as a long.
		/// </summary>
		IRewardStoreItem CreateRewardStoreItem(
			pPayableTask pRewardedActivity,
			long rewardCoins);
	}
}
