using Planet.CodeElements;
using Planet.Enums;
using Planet.Model.Map;

namespace Planet.Model.Entity
{
    [DbSerializable]
    public class ZombieBabyMob : ZombieMob, IZombieBabyMob
    {
        /// <summary>
        /// Body 0.975 high and 0.3 wide. Name and behaviour are inherited from ZombieMob.
        /// </summary>
        public override float Height { get { return 0.975f; } }
        public override float Width { get { return 0.3f; } }
        public override MobType Type { get { return MobType.ZombieBaby; } }

        public ZombieBabyMob(IMap map) : base(map)
        {
        }
    }
}
