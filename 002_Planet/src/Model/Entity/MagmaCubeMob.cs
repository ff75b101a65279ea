/*
 * Inherits everything from SlimeMob except its name and the MagmaCube type.
 */
using Planet.Enums;
using static Planet.Enums.LangResources;
using Planet.Model.Map;

namespace Planet.Model.Entity
{
    public class MagmaCubeMob : SlimeMob, IMagmaCubeMob
    {
        public MagmaCubeMob(IMap map) : base(map)
        {
        }

        public override string Name => Mobs.MagmaCube;

        public override MobType Type => MobType.MagmaCube;
    }
}
