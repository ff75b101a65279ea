/*
 * Internal product store item that is initialized with an id, a key, a parent item and a product
 * type.
 */
using Planet.Enums.Store;
using Planet.Model.Map.Item;

namespace Planet.Model.Store
{
    internal interface IDefaultProductStoreItem : IProductStoreItem
    {
        void Initialize (int id, string key, IProductStoreItem parentId, ClientProductType type);
    }
}
