using Planet.Model.Map.Item;

namespace Planet.Model.Inventory
{
    /// <summary>
    /// The creative inventory: a palette with a main slot for every variant of every item, which
    /// the player takes from but does not rearrange.
    /// </summary>
    public class InventoryCreative : InventoryPlayer
    {
        public InventoryCreative(IItemSet itemSet) : base(CountVariants(itemSet), false)
        {
        }

        /// <summary>
        /// Every item's sub-items, valid or not, so the palette fits whatever the server allows.
        /// </summary>
        private static int CountVariants(IItemSet itemSet)
        {
            var count = 0;
            foreach (var ids in itemSet.ItemsByCategories.Values)
            {
                foreach (var id in ids)
                {
                    var item = itemSet[id];
                    if (item != null)
                        count += item.SubItemsCount;
                }
            }

            return count;
        }
    }
}
