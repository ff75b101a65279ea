/*
 * A HostileMob whose square box is chosen at run time. Initialize turns a size code into one edge
 * length, which backs both Height and Width and also sets HalfWidth.
 */
using Planet.CodeElements;
using Planet.Enums;
using Planet.Model.Map;

namespace Planet.Model.Entity
{
    [DbSerializable]
    public class SlimeMob : HostileMob, ISlimeMob
    {
        private float _size;

        public override float Height { get { return _size; } }
        public override float Width { get { return _size; } }

        public override string Name { get { return LangResources.Mobs.Slime; } }
        public override MobType Type { get { return MobType.Slime; } }

        public SlimeMob(IMap map) : base(map)
        {
        }

        public void Initialize(int size)
        {
            // Code 1 gives 0.5 and code 2 gives 1.0. Any other value, including 0 or a negative,
            // gives 2.0. Until Initialize runs, _size stays 0.
            switch (size)
            {
                case 1:
                    _size = 0.5f;
                    break;
                case 2:
                    _size = 1.0f;
                    break;
                default:
                    _size = 2.0f;
                    break;
            }

            HalfWidth = _size * 0.5f;
        }
    }
}
