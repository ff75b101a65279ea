/*
 * Defines the skeleton as a HostileMob with a constant box 1.99 high and 0.6 wide. It has a
 * localized name and the Skeleton mob type, and passes the map to the base constructor.
 */
using Planet.CodeElements;
using Planet.Enums;
using Planet.Model.Map;

namespace Planet.Model.Entity
{
    [DbSerializable]
    public class SkeletonMob : HostileMob, ISkeletonMob
    {
        public override float Height { get { return 1.99f; } }
        public override float Width { get { return 0.6f; } }

        public override string Name { get { return LangResources.Mobs.Skeleton; } }
        public override MobType Type { get { return MobType.Skeleton; } }

        public SkeletonMob(IMap map) : base(map)
        {
        }
    }
}
