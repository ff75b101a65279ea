using Planet.Enums;
using Planet.Model.Map;

namespace Planet.Model.Entity
{
    public class WolflingMob : WolfMob, IWolflingMob
    {
        public WolflingMob(IMap map) : base(map)
        {
        }

        /// <summary>
        /// Body 0.425 high and 0.3 wide. The rest is inherited from WolfMob.
        /// </summary>
        public override float Height => 0.425f;
        public override float Width => 0.3f;
        public override string Name => LangResources.Mobs.Wolfling;
        public override MobType Type => MobType.Wolfling;
    }
}
