/*
 * A smaller sheep with its own 0.5 by 0.65 box, widened by 0.5, and its own name and type; item
 * use accepts only item id 296.
 */
using Planet.Enums;
using static Planet.Enums.LangResources;
using Planet.Model.Map;
using Planet.Model.Map.Item;

namespace Planet.Model.Entity
{
    public class LambMob : SheepMob, ILambMob
    {
        public LambMob(IMap map) : base(map)
        {
        }

        public override float ExpandWidthBoundingBox => 0.5f;

        public override float Height => 0.65f;

        public override float Width => 0.5f;

        public override string Name => Mobs.Lamb;

        public override MobType Type => MobType.Lamb;

        
        public override ApplyItemStackResult ApplyItemStack(ItemStack itemStack)
        {
            // The id is checked before hunger, so any other item is a Hit whether or not the lamb
            // is hungry.
            if (itemStack.Item.Id != 296)
                return ApplyItemStackResult.Hit;

            // When IsHungry is true, id 296 gives Apply; otherwise it gives Ignore.
            if (!IsHungry)
                return ApplyItemStackResult.Ignore;

            return ApplyItemStackResult.Apply;
        }
    }
}
