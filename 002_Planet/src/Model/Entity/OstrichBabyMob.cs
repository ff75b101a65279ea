using Planet.Enums;
using Planet.Model.Map;

namespace Planet.Model.Entity
{
    public class OstrichBabyMob : OstrichMob, IOstrichBabyMob
    {
        public OstrichBabyMob(IMap map) : base(map)
        {
        }

        /// <summary>
        /// Body 1 high and 0.45 wide. The rest is inherited from OstrichMob.
        /// </summary>
        public override float Height => 1f;
        public override float Width => 0.45f;
        public override string Name => LangResources.Mobs.OstrichBaby;
        public override MobType Type => MobType.OstrichBaby;
    }
}
