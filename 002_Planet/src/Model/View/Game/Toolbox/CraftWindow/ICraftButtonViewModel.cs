/*
 * Model for a craft button holding an item stack and a count, both set by InitModel.
 */
using Planet.Model.Map.Item;

namespace Planet.Model.View.Game.Toolbox.CraftWindow
{
    public interface ICraftButtonViewModel
    {
        int Count { get; }
        ItemStack ItemStack { get; }
        void InitModel(ItemStack itemStack, int count);
    }
}
