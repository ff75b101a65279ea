/*
 * A smaller cow variant that replaces CowMob's item handling entirely, so item 296 is the only
 * item it can consume.
 */
using Planet.Enums;
using Planet.Model.Map;
using Planet.Model.Map.Item;

namespace Planet.Model.Entity
{
    public class CalfMob : CowMob, ICalfMob
    {
        public CalfMob(IMap map) : base(map)
        {
        }

        public override float Height
        {
            get { return 0.65f; }
        }

        public override float Width
        {
            get { return 0.95f; }
        }

        public override string Name
        {
            get { return LangResources.Mobs.Calf; }
        }

        public override MobType Type
        {
            get { return MobType.Calf; }
        }

        /// <summary>
        /// This does not call CowMob's override, so item 325 is a Hit here. Item 296 gives Apply
        /// when hungry and Ignore when not.
        /// </summary>
        public override ApplyItemStackResult ApplyItemStack(ItemStack itemStack)
        {

            if (itemStack.Item.Id != 296)
            {
                return ApplyItemStackResult.Hit;
            }
            return IsHungry ? ApplyItemStackResult.Apply : ApplyItemStackResult.Ignore;
        }
    }
}
