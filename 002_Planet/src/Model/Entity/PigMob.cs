using Planet.Enums;
using Planet.Model.Map;
using Planet.Model.Map.Item;

namespace Planet.Model.Entity
{
    /// <summary>
    /// A 0.9 × 0.9 pig; carrots, potatoes and beetroots are its food.
    /// </summary>
    public class PigMob : BreedableMobEntity, IPigMob
    {
        public PigMob(IMap map) : base(map)
        {
        }

        /// <summary>
        /// Same 0.5 widening as the ostrich.
        /// </summary>
        public override float ExpandWidthBoundingBox => 0.5f;
        public override float Height => 0.9f;
        public override float Width => 0.9f;
        public override string Name => LangResources.Mobs.Pig;
        public override MobType Type => MobType.Pig;

        protected override bool CanBreedUsingItem(Item item)
        {
            // Three raw item ids; every other item returns false.
            return item.Id == 391 ||
                   item.Id == 392 ||
                   item.Id == 434;
        }
    }
}
