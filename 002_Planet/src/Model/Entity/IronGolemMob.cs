/*
 * A tamable mob that no item can tame or breed; it turns item Id 0 into a command only while its
 * TamingState is TamedByMe.
 */
using Planet.Enums;
using static Planet.Enums.LangResources;
using Planet.Model.Map;
using Planet.Model.Map.Item;
using ProtoBuf;
using ProtoBuf.Meta;

namespace Planet.Model.Entity
{
    public class IronGolemMob : TamableMobEntity, IIronGolemMob
    {
        public IronGolemMob(IMap map) : base(map)
        {
        }
        
        public override float Height => 2.7f;

        public override float Width => 1.4f;

        public override string Name => Mobs.IronGolem;

        public override MobType Type => MobType.IronGolem;

        public override ApplyItemStackResult ApplyItemStack(ItemStack itemStack)
        {
            // Both conditions must hold: Id 0 on an untamed golem, or any other id on a tamed one,
            // still gives Hit, so Apply and Ignore are never returned.
            if (itemStack.Item.Id==0 && TamingState==TamingState.TamedByMe)
            {
                return ApplyItemStackResult.SendCommand;
            }
            return ApplyItemStackResult.Hit;
        }

       

        /// <summary>
        /// Returning false for every item means no item tames the golem.
        /// </summary>
        protected override bool CanTameUsingItem(Item item)
        {
            return false;
        }

        /// <summary>
        /// Breeding is refused for every item in the same way.
        /// </summary>
        protected override bool CanBreedUsingItem(Item item)
        {
            return false;
        }
    }
}
