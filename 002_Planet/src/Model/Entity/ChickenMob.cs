/*
 * A small breedable mob, 0.4 wide and 0.7 tall, that breeds on any of four item ids rather than
 * the single id used by cows and camels.
 */
using Planet.Enums;
using Planet.Model.Map;
using Planet.Model.Map.Item;

namespace Planet.Model.Entity
{
    public class ChickenMob : BreedableMobEntity, IChickenMob
    {
        public ChickenMob(IMap map) : base(map)
        {
        }

        public override float ExpandWidthBoundingBox
        {
            get { return 0.5f; }
        }

        public override float Height
        {
            get { return 0.7f; }
        }

        public override float Width
        {
            get { return 0.4f; }
        }

        public override string Name
        {
            get { return LangResources.Mobs.Chicken; }
        }

        public override MobType Type
        {
            get { return MobType.Chicken; }
        }

        /// <summary>
        /// Any of these ids makes ApplyItemStack return Apply when hungry or Ignore when not; every
        /// other item is a Hit.
        /// </summary>
        protected override bool CanBreedUsingItem(Item item)
        {
            return item.Id == 295 ||
                   item.Id == 362 ||
                   item.Id == 361 ||
                   item.Id == 435;
        }
    }
}
