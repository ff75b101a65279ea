/*
 * Extends the egg entity view with setup from a single item stack.
 */
using Planet.Model.Map.Item;

namespace Planet.View.Entity
{
    public interface ISpawnEggEntityView : IEggEntityView
    {
        void Initialize(ItemStack itemStack);
    }
}
