/*
 * Supplies store item views through the same long-keyed dictionary pool factory, with nothing
 * added beyond the container.
 */
using Planet.Tools.Pool;
using Planet.View.Store.StoreItem;
using Zenject;
using Zenjector.Interface;

namespace Planet.View.Factory.StoreItemViewFactory {
    internal class StoreItemViewFactory : DictionaryPoolableFactory<long, IStoreItemView>, IStoreItemViewFactory {
        public StoreItemViewFactory(DiContainer container) : base(container) {}
    }
}
