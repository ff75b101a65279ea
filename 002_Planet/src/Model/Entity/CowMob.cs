/*
 * A breedable mob, 0.9 by 1.3, that answers one specific item before falling back to the
 * hunger-based breeding logic.
 */
using Planet.Enums;
using Planet.Model.Map;
using Planet.Model.Map.Item;

namespace Planet.Model.Entity
{
    public class CowMob : BreedableMobEntity, ICowMob
    {
        public CowMob(IMap map) : base(map)
        {
        }

        public override float ExpandWidthBoundingBox
        {
            get { return 0.5f; }
        }

        public override float Height
        {
            get { return 1.3f; }
        }

        public override float Width
        {
            get { return 0.9f; }
        }

        public override string Name
        {
            get { return LangResources.Mobs.Cow; }
        }

        public override MobType Type
        {
            get { return MobType.Cow; }
        }

        /// <summary>
        /// Item 325 is checked first and always gives Apply, whatever the hunger state. Everything
        /// else goes to BreedableMobEntity: 296 gives Apply or Ignore by hunger, and other items
        /// are a Hit.
        /// </summary>
        public override ApplyItemStackResult ApplyItemStack(ItemStack itemStack)
        {
            if (itemStack.Item.Id == 325)
            {
                return ApplyItemStackResult.Apply;
            }
            return base.ApplyItemStack(itemStack);
        }

        protected override bool CanBreedUsingItem(Item item)
        {
            return item.Id == 296;
        }
    }
}
