/*
 * Product store item tied to an inventory Item, with short type and metadata values. Its
 * Initialize overload takes the purchased Item instead of a flag.
 */
using Planet.Model.Map.Item;
using protocol;

namespace Planet.Model.Store
{
    public interface IInventoryProductStoreItem : IProductStoreItem
    {
        short InventoryItemType { get; }
        Item Item { get; }
        short MetaData { get; }

        void Initialize (pShopItem shopItem, Item purchased, int shopId, int shopVersion, IProductStoreItem parent);
    }
}
