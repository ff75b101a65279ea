/*
 * A kitten variant of the ocelot mob that only overrides its size, to 0.3 wide and 0.35 high, and
 * its mob type.
 */
using Planet.Enums;
using Planet.Model.Map;

namespace Planet.Model.Entity
{
    public class OcelotKittenMob : OcelotMob, IOcelotKittenMob
    {
        public OcelotKittenMob(IMap map) : base(map)
        {
        }

        public override float Height
        {
            get { return 0.35F; }
        }

        public override float Width
        {
            get { return 0.3F; }
        }

        public override MobType Type
        {
            get { return MobType.OcelotKitten; }
        }
    }
}
