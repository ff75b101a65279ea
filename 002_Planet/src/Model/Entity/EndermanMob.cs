/*
 * A hostile mob with a 2.9 tall, 0.6 wide box, the Enderman type, and a name taken from the Mobs
 * resources.
 */
using Planet.Enums;
using static Planet.Enums.LangResources;
using Planet.Model.Map;

namespace Planet.Model.Entity
{
    public class EndermanMob : HostileMob, IEndermanMob
    {
        public EndermanMob(IMap map) : base(map)
        {
        }

        public override float Height => 2.9f;

        public override float Width => 0.6f;

        public override string Name => Mobs.Enderman;

        public override MobType Type => MobType.Enderman;
    }
}
