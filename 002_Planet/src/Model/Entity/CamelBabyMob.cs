/*
 * A smaller camel variant, 0.95 wide and 0.65 tall, that keeps CamelMob's breeding rule and
 * changes only its size, name and MobType.
 */
using Planet.Enums;
using Planet.Model.Map;

namespace Planet.Model.Entity
{
    public class CamelBabyMob : CamelMob, ICamelBabyMob
    {
        public CamelBabyMob(IMap map) : base(map)
        {
        }

        public override float Height
        {
            get { return 0.65f; }
        }

        public override float Width
        {
            get { return 0.95f; }
        }

        public override string Name
        {
            get { return LangResources.Mobs.CamelBaby; }
        }

        public override MobType Type
        {
            get { return MobType.CamelBaby; }
        }
    }
}
