using Planet.Enums;
using Planet.Model.Map;
using Planet.Model.Map.Item;

namespace Planet.Model.Entity
{
    /// <summary>
    /// A 0.6 × 0.7 ocelot; raw and cooked fish both tame it and feed it.
    /// </summary>
    public class OcelotMob : TamableMobEntity, IOcelotMob
    {
        public OcelotMob(IMap map) : base(map)
        {
        }

        public override float Height => 0.7f;
        public override float Width => 0.6f;
        public override string Name => LangResources.Mobs.Ocelot;
        public override MobType Type => MobType.Ocelot;

        protected override bool CanTameUsingItem(Item item)
        {
            // Taming and breeding use the same test, so any item that fails one fails both.
            return IsFish(item);
        }

        protected override bool CanBreedUsingItem(Item item)
        {
            return IsFish(item);
        }

        private static bool IsFish(Item item)
        {
            // Compared by raw item id; every other id is refused.
            return item.Id == 349 || item.Id == 350;
        }
    }
}
