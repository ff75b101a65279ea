/*
 * Base store item with id, name, price text, revenue amount, sprite and store type; SetName takes
 * no arguments.
 */
using Planet.Enums.Store;

namespace Planet.Model.Store
{
    public interface IStoreItem
    {
        long Id { get; }
        string Name { get; }
        string PriceString { get; }
        long RevenueAmount { get; }
        string Sprite { get; }
        StoreItemType StoreItemType { get; }

        void SetName ();
    }
}
