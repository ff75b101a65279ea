/*
 * Product entry that always reports itself as purchased and is built from just an id, a key and a
 * type rather than a server shop item. Initialize wraps those values in a pShopItem, reuses the id
 * as the product id and passes int.MinValue for both shop id and shop version.
 */
using Planet.Enums.Store;
using Planet.Tools.Extensions;
using protocol;

namespace Planet.Model.Store
{
    internal class DefaultProductStoreItem : ProductStoreItem, IDefaultProductStoreItem
    {
        public override bool Purchased => true;

        public void Initialize(int id, string key, IProductStoreItem parentId, ClientProductType type)
        {
            Initialize(new pShopItem
            {
                id = id,
                product_id = id,
                name = key,
                type = type.ToProductType()
            },
                       true,
                       int.MinValue,
                       int.MinValue,
                       parentId);
        }
    }
}
