/*
 * A breedable mob 0.9 wide and 1.3 tall whose bounding-box width expansion is 0.5.
 */
using Planet.Enums;
using Planet.Model.Map;
using Planet.Model.Map.Item;

namespace Planet.Model.Entity
{
    public class CamelMob : BreedableMobEntity, ICamelMob
    {
        public CamelMob(IMap map) : base(map)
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
            get { return LangResources.Mobs.Camel; }
        }

        public override MobType Type
        {
            get { return MobType.Camel; }
        }

        /// <summary>
        /// Only item 296 qualifies, the same id CowMob uses. BreedableMobEntity turns a match into
        /// Apply or Ignore depending on hunger.
        /// </summary>
        protected override bool CanBreedUsingItem(Item item)
        {
            return item.Id == 296;
        }
    }
}
