/*
 * Defines the silverfish as a HostileMob with a constant box 0.3 high and 0.4 wide. It has a
 * localized name and the Silverfish mob type, and passes the map to the base constructor.
 */
using Planet.CodeElements;
using Planet.Enums;
using Planet.Model.Map;

namespace Planet.Model.Entity
{
    [DbSerializable]
    public class SilverfishMob : HostileMob, ISilverfishMob
    {
        public override float Height { get { return 0.3f; } }
        public override float Width { get { return 0.4f; } }

        public override string Name { get { return LangResources.Mobs.Silverfish; } }
        public override MobType Type { get { return MobType.Silverfish; } }

        public SilverfishMob(IMap map) : base(map)
        {
        }
    }
}
