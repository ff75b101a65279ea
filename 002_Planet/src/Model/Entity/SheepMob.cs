using Planet.Enums;
using Planet.Model.Map;
using Planet.Model.Map.Item;

namespace Planet.Model.Entity
{
    /// <summary>
    /// A 0.9 × 1.3 sheep; its wool is shown while WoolEnabled and tinted by IndexTint. Wheat is
    /// its food.
    /// </summary>
    public class SheepMob : BreedableMobEntity, ISheepMob
    {
        public SheepMob(IMap map) : base(map)
        {
            WoolEnabled = true;
        }

        public override float ExpandWidthBoundingBox => 0.5f;
        public override float Height => 1.3f;
        public override float Width => 0.9f;
        public override string Name => LangResources.Mobs.Sheep;
        public override MobType Type => MobType.Sheep;

        public int IndexTint { get; set; }

        public bool WoolEnabled { get; set; }

        protected override bool CanBreedUsingItem(Item item)
        {
            return item.Id == 296;
        }
    }
}
