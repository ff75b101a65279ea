/*
 * A breedable mob with a 0.9 wide, 1.3 tall box widened by 0.5, and the Goat type and name; only
 * one item id lets it breed.
 */
using Planet.Enums;
using static Planet.Enums.LangResources;
using Planet.Model.Map;
using Planet.Model.Map.Item;

namespace Planet.Model.Entity
{
    public class GoatMob : BreedableMobEntity, IGoatMob
    {
        public GoatMob(IMap map) : base(map)
        {
        }

        public override float ExpandWidthBoundingBox => 0.5f;

        public override float Height => 1.3f;

        public override float Width => 0.9f;

        public override string Name => Mobs.Goat;

        public override MobType Type => MobType.Goat;

        protected override bool CanBreedUsingItem(Item item)
        {
            // Only an item whose Id is exactly 296 counts, and any other id returns false.
            return item.Id == 296;
        }
    }
}
