using System.Collections.Generic;
using Planet.Enums;
using Planet.Model.Map;
using Planet.Model.Map.Item;

namespace Planet.Model.Entity
{
    /// <summary>
    /// A wolf: tamed with a bone, bred with meat.
    /// </summary>
    public class WolfMob : TamableMobEntity, IWolfMob
    {
        private const short BoneId = 352;

        /// <summary>
        /// Raw and cooked meats: beef, porkchop, chicken, rabbit, mutton and rotten flesh.
        /// </summary>
        private static readonly HashSet<int> Meats = new HashSet<int> { 319, 320, 363, 364, 365, 366, 367, 411, 412, 423, 424 };

        public WolfMob(IMap map) : base(map)
        {
        }

        public override float Height => 0.85f;
        public override float Width => 0.6f;
        public override string Name => LangResources.Mobs.Wolf;
        public override MobType Type => MobType.Wolf;

        protected override bool CanTameUsingItem(Item item)
        {
            return item.Id == BoneId;
        }

        protected override bool CanBreedUsingItem(Item item)
        {
            return Meats.Contains(item.Id);
        }
    }
}
