using Planet.Enums;
using Planet.Model.Map;

namespace Planet.Model.Entity
{
    public class GoatlingMob : GoatMob, IGoatlingMob
    {
        public GoatlingMob(IMap map) : base(map)
        {
        }

        /// <summary>
        /// A 0.7 by 0.7 box. Everything else is inherited from GoatMob.
        /// </summary>
        public override float Height => 0.7f;
        public override float Width => 0.7f;
        public override string Name => LangResources.Mobs.Goatling;
        public override MobType Type => MobType.Goatling;
    }
}
