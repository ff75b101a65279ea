/*
 * Supplies skin list items through the shared dictionary pool factory keyed by long values, adding
 * no behaviour.
 */
using Planet.Tools.Pool;
using Planet.View.Store.SkinList.SkinListItem;
using Zenject;
using Zenjector.Interface;

namespace Planet.View.Factory.SkinItemFactory {
    internal class SkinItemFactory : DictionaryPoolableFactory<long, ISkinListItem>, ISkinItemFactory {
        public SkinItemFactory(DiContainer container) : base(container) {}
    }
}
