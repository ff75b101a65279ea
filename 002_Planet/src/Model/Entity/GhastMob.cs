/*
 * A hostile mob with a 4 by 4 box, the Ghast type, and a name taken from the Mobs resources.
 */
using Planet.Enums;
using static Planet.Enums.LangResources;
using Planet.Model.Map;

namespace Planet.Model.Entity
{
    public class GhastMob : HostileMob, IGhastMob
    {
        public GhastMob(IMap map) : base(map)
        {
        }

        public override float Height => 4;

        public override float Width => 4;

        public override string Name => Mobs.Ghast;

        public override MobType Type => MobType.Ghast;
    }
}
