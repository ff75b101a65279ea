using Planet.CodeElements;
using Planet.Enums;
using Planet.Model.Map;

namespace Planet.Model.Entity
{
    [DbSerializable]
    public class CreeperMob : HostileMob, ICreeperMob
    {
        /// <summary>
        /// A 1.7 high by 0.6 wide body.
        /// </summary>
        public override float Height { get { return 1.7f; } }
        /// <summary>
        /// Width and height come from fixed literals. The name comes from LangResources.
        /// </summary>
        public override float Width { get { return 0.6f; } }
        public override string Name { get { return LangResources.Mobs.Creeper; } }
        /// <summary>
        /// Type is fixed to Creeper for every instance.
        /// </summary>
        public override MobType Type { get { return MobType.Creeper; } }

        public CreeperMob(IMap map) : base(map)
        {
        }
    }
}
