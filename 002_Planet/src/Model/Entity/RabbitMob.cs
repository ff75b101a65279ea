using Planet.Enums;
using Planet.Model.Map;
using Planet.Model.Map.Item;

namespace Planet.Model.Entity
{
    /// <summary>
    /// A 0.7 × 0.7 rabbit; carrots, golden carrots and dandelions are its food.
    /// </summary>
    public class RabbitMob : BreedableMobEntity, IRabbitMob
    {
        public RabbitMob(IMap map) : base(map)
        {
        }

        public override float Height => 0.7f;
        public override float Width => 0.7f;
        public override string Name => LangResources.Mobs.Rabbit;
        public override MobType Type => MobType.Rabbit;

        protected override bool CanBreedUsingItem(Item item)
        {
            // 37 is the dandelion's block id from CreateDandelionBlock, so the flower matches by
            // that id. Any other id is refused.
            return item.Id == 391 ||
                   item.Id == 396 ||
                   item.Id == 37;
        }
    }
}
