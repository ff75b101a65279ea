using Planet.Enums;
using Planet.Model.Map;
using Planet.Model.Map.Item;

namespace Planet.Model.Entity
{
    /// <summary>
    /// A breedable mob that a player can tame. A wild one takes its taming food; one tamed by me
    /// takes a command from an empty hand. Any other item falls back to the breeding rules.
    /// </summary>
    public abstract class TamableMobEntity : BreedableMobEntity, ITamableMobEntity
    {
        protected TamableMobEntity(IMap map) : base(map)
        {
        }

        public TamingState TamingState { get; set; }

        public override ApplyItemStackResult ApplyItemStack(ItemStack itemStack)
        {
            if (TamingState == TamingState.Wild && CanTameUsingItem(itemStack.Item))
            {
                return ApplyItemStackResult.Apply;
            }
            if (TamingState == TamingState.TamedByMe && itemStack.Item.Id == 0)
            {
                return ApplyItemStackResult.SendCommand;
            }
            return base.ApplyItemStack(itemStack);
        }

        protected abstract bool CanTameUsingItem(Item item);
    }
}
