/*
 * Gives RabbitMob a smaller fixed box of 0.35 by 0.35. The name and mob type stay as RabbitMob
 * defines them.
 */
using Planet.CodeElements;
using Planet.Model.Map;

namespace Planet.Model.Entity
{
    [DbSerializable]
    public class RabbitChildMob : RabbitMob, IRabbitChildMob
    {
        public override float Height { get { return 0.35f; } }
        public override float Width { get { return 0.35f; } }

        public RabbitChildMob(IMap map) : base(map)
        {
        }
    }
}
