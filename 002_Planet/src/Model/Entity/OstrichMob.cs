using Planet.Enums;
using Planet.Model.Map;
using Planet.Model.Map.Item;

namespace Planet.Model.Entity
{
    /// <summary>
    /// An ostrich: a big bird bred with the seeds a chicken takes.
    /// </summary>
    public class OstrichMob : BreedableMobEntity, IOstrichMob
    {
        public OstrichMob(IMap map) : base(map)
        {
        }

        /// <summary>
        /// Widens the bounding box by 0.5 over the 0.9 body width.
        /// </summary>
        public override float ExpandWidthBoundingBox => 0.5f;
        public override float Height => 1.7f;
        public override float Width => 0.9f;
        public override string Name => LangResources.Mobs.Ostrich;
        public override MobType Type => MobType.Ostrich;

        protected override bool CanBreedUsingItem(Item item)
        {
            // Four raw item ids; any other item is refused for breeding.
            return item.Id == 295 ||
                   item.Id == 362 ||
                   item.Id == 361 ||
                   item.Id == 435;
        }
    }
}
