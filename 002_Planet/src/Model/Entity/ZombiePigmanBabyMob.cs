/*
 * A baby form of ZombiePigmanMob at exactly half its 1.95 by 0.6 box. It keeps the parent's
 * ZombiePigman name but reports its own mob type.
 */
using Planet.CodeElements;
using Planet.Enums;
using Planet.Model.Map;

namespace Planet.Model.Entity
{
    [DbSerializable]
    public class ZombiePigmanBabyMob : ZombiePigmanMob, IZombiePigmanBabyMob
    {
        public override float Height { get { return 0.975f; } }
        public override float Width { get { return 0.3f; } }

        public override MobType Type { get { return MobType.ZombiePigmanBaby; } }

        public ZombiePigmanBabyMob(IMap map) : base(map)
        {
        }
    }
}
