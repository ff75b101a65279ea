/*
 * Shop product contract holding an optional cost, product id, key, shop id and version, type and a
 * settable purchased flag. It links to a parent and to sub-items for packs. Initialize builds it
 * from a pShopItem, and SetSubItems attaches the children afterwards.
 */
using System.Collections.Generic;
using Planet.Enums.Store;
using protocol;

namespace Planet.Model.Store
{
    public interface IProductStoreItem : IStoreItem
    {
        long? Cost { get; }
        bool HasAnyItems { get; }
        bool IsPack { get; }
        bool IsSkinPack { get; }
        string Key { get; }
        IProductStoreItem Parent { get; }
        long ProductId { get; }
        bool Purchased { get; set; }
        int ShopId { get; }
        int ShopVersion { get; }
        List<IProductStoreItem> SubItems { get; }
        ClientProductType Type { get; }

        void Initialize (pShopItem shopItem, bool purchased, int shopId, int shopVersion, IProductStoreItem parent);

        void SetSubItems (List<IProductStoreItem> items);
    }
}
