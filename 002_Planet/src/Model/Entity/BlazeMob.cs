/*
 * A hostile mob with a fixed 0.6 wide, 1.8 tall footprint. Its display name comes from the
 * localized mob resources and it reports MobType.Blaze.
 */
using Planet.Enums;
using Planet.Model.Map;

namespace Planet.Model.Entity
{
    public class BlazeMob : HostileMob, IBlazeMob
    {
        public override float Height
        {
            get { return 1.8f; }
        }

        public override string Name
        {
            get { return LangResources.Mobs.Blaze; }
        }

        public override MobType Type
        {
            get { return MobType.Blaze; }
        }

        public override float Width
        {
            get { return 0.6f; }
        }

        public BlazeMob(IMap map) : base(map)
        {
        }
    }
}
