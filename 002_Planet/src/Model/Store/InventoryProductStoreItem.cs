/*
 * Product entry that grants an inventory item and never reports itself as purchased or as a skin
 * pack. Initialize stores the item and its type and metadata, narrowed to short, before the base
 * Initialize, because that call runs SetName, which asks the Item for its name under this
 * MetaData.
 */
using Planet.Enums.Store;
using Planet.Model.Map.Item;
using Planet.Tools.Extensions;
using protocol;

namespace Planet.Model.Store
{
    internal class InventoryProductStoreItem : ProductStoreItem, IInventoryProductStoreItem
    {
        public short InventoryItemType { get; private set; }
        public Item Item { get; private set; }
        public short MetaData { get; private set; }

        public override bool IsSkinPack => false;

        public override bool Purchased => false;

        public void Initialize(pShopItem shopItem, Item item, int shopId, int shopVersion, IProductStoreItem parent)
        {
            Item = item;
            InventoryItemType = (short)shopItem.item.type;
            MetaData = (short)shopItem.item.metadata;

            Initialize(shopItem, false, shopId, shopVersion, parent);
        }

        public override void SetName()
        {
            Name = Item.GetName(MetaData);
        }
    }
}
