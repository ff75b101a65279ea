/*
 * Base for mobs that react to items. A subclass decides which items it breeds on, and
 * ApplyItemStack combines that check with the hunger flag set through SetHungry.
 */
using Planet.Enums;
using Planet.Model.Map;
using Planet.Model.Map.Item;

namespace Planet.Model.Entity
{
    public abstract class BreedableMobEntity : MobEntity, IBreedableMobEntity
    {
        protected bool IsHungry;

        protected BreedableMobEntity(IMap map) : base(map)
        {
        }

        public void SetHungry(bool isHungry)
        {
            IsHungry = isHungry;
        }

        /// <summary>
        /// A breeding item gives Apply only while the mob is hungry and Ignore otherwise; any other
        /// item counts as a Hit.
        /// </summary>
        public override ApplyItemStackResult ApplyItemStack(ItemStack itemStack)
        {
            if (CanBreedUsingItem(itemStack.Item))
            {
                return IsHungry ? ApplyItemStackResult.Apply : ApplyItemStackResult.Ignore;
            }
            return ApplyItemStackResult.Hit;
        }

        protected abstract bool CanBreedUsingItem(Item item);
    }
}
