using Planet.CodeElements;
using Planet.Enums;
using Planet.Model.Map;

namespace Planet.Model.Entity
{
    /// <summary>
    /// A mob of a type this client does not know, with a humanoid 1.8 × 0.6 body; it is treated as
    /// hostile.
    /// </summary>
    [DbSerializable]
    public class UnknownMob : HostileMob, IUnknownMob
    {
        public override float Height { get { return 1.8f; } }
        public override float Width { get { return 0.6f; } }
        public override string Name { get { return LangResources.Mobs.Unknown; } }
        public override MobType Type { get { return MobType.Unknown; } }

        public UnknownMob(IMap map) : base(map)
        {
        }
    }
}
