/*
 * Defines the zombie pigman as a HostileMob with a constant box 1.95 high and 0.6 wide.
 * ZombiePigmanBabyMob inherits its localized name and overrides its size and mob type.
 */
using Planet.CodeElements;
using Planet.Enums;
using Planet.Model.Map;

namespace Planet.Model.Entity
{
    [DbSerializable]
    public class ZombiePigmanMob : HostileMob, IZombiePigmanMob
    {
        public override float Height { get { return 1.95f; } }
        public override float Width { get { return 0.6f; } }

        public override string Name { get { return LangResources.Mobs.ZombiePigman; } }
        public override MobType Type { get { return MobType.ZombiePigman; } }

        public ZombiePigmanMob(IMap map) : base(map)
        {
        }
    }
}
