using Planet.View.Store.SkinList.SkinListItem;

namespace Planet.View.Factory.SkinItemFactory
{
    /// <summary>
    /// Pool of the skin tiles of the store, one per skin product id.
    /// </summary>
    internal interface ISkinItemFactory : IDictionaryPoolableFactory<long, ISkinListItem>
    {
    }
}
