using Planet.View.Store.StoreItem;

namespace Planet.View.Factory.StoreItemViewFactory
{
    /// <summary>
    /// Pool of the item tiles of the store, one per product id.
    /// </summary>
    internal interface IStoreItemViewFactory : IDictionaryPoolableFactory<long, IStoreItemView>
    {
    }
}
