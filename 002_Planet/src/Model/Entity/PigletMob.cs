/*
 * Makes the piglet a PigMob variant with a fixed box 0.5 high and 0.75 wide, its own localized
 * name from LangResources.Mobs, and the Piglet mob type.
 */
using Planet.CodeElements;
using Planet.Enums;
using Planet.Model.Map;

namespace Planet.Model.Entity
{
    [DbSerializable]
    public class PigletMob : PigMob, IPigletMob
    {
        public override float Height { get { return 0.5f; } }
        public override float Width { get { return 0.75f; } }
        public override string Name { get { return LangResources.Mobs.Piglet; } }
        public override MobType Type { get { return MobType.Piglet; } }
        public PigletMob(IMap map) : base(map)
        {
        }
    }
}
