/*
 * Defines the spider as a HostileMob with a square box of 0.9, so it is as wide as it is tall. It
 * has a localized name and the Spider mob type.
 */
using Planet.CodeElements;
using Planet.Enums;
using Planet.Model.Map;

namespace Planet.Model.Entity
{
    [DbSerializable]
    public class SpiderMob : HostileMob, ISpiderMob
    {
        public override float Height { get { return 0.9f; } }
        public override float Width { get { return 0.9f; } }

        public override string Name { get { return LangResources.Mobs.Spider; } }
        public override MobType Type { get { return MobType.Spider; } }

        public SpiderMob(IMap map) : base(map)
        {
        }
    }
}
