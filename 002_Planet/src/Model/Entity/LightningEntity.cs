/*
 * A map entity with zero height and zero width, so it has no bounding size.
 */
using Planet.Model.Map;

namespace Planet.Model.Entity
{
    public class LightningEntity : MapEntity, ILightningEntity
    {
        public LightningEntity(IMap map) : base(map)
        {
        }

        public override float Height => 0;
        public override float Width => 0;
    }
}
