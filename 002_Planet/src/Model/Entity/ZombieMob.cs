/*
 * Defines the zombie as a HostileMob with a constant box 1.95 high and 0.6 wide. It has a
 * localized name and the Zombie mob type.
 */
using Planet.CodeElements;
using Planet.Enums;
using Planet.Model.Map;

namespace Planet.Model.Entity
{
    [DbSerializable]
    public class ZombieMob : HostileMob, IZombieMob
    {
        public override float Height { get { return 1.95f; } }
        public override float Width { get { return 0.6f; } }

        public override string Name { get { return LangResources.Mobs.Zombie; } }
        public override MobType Type { get { return MobType.Zombie; } }

        public ZombieMob(IMap map) : base(map)
        {
        }
    }
}
