/*
 * Replaces the fish table with two cooked variants keyed by enum value, CookedFish 0 and
 * CookedSalmon 1. It also sets DefaultFishMetadata to 1, which is the CookedSalmon key.
 */
namespace Planet.Model.Map.Item.Data
{
    public class ItemCookedFish : ItemFish
    {
        public ItemCookedFish(short id) : base(id)
        {
            ItemFishInfos = new System.Collections.Generic.Dictionary<int, FishInfo>
            {
                { (int)CookedFishMetadata.CookedFish, new FishInfo(Enums.LangResources.Items.CookedFish, "cooked_fish") },
                { (int)CookedFishMetadata.CookedSalmon, new FishInfo(Enums.LangResources.Items.CookedSalmon, "cooked_salmon") }
            };
        }

        public enum CookedFishMetadata
        {
            CookedFish,
            CookedSalmon
        }

        protected override int DefaultFishMetadata => 1;
    }
}
