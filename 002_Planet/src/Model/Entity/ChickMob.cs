/*
 * Defines the chick mob as a ChickenMob with a smaller 0.45 wide by 0.35 high size, its own
 * localized name and the Chick mob type.
 */
using Planet.Enums;
using Planet.Model.Map;

namespace Planet.Model.Entity
{
    public class ChickMob : ChickenMob, IChickMob
    {
        public ChickMob(IMap map) : base(map)
        {
        }

        public override float Height => 0.35f;

        public override float Width => 0.45f;

        public override string Name => LangResources.Mobs.Chick;

        public override MobType Type => MobType.Chick;
    }
}
