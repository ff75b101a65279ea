/*
 * A map entity that falls under gravity and takes up a tiny 0.01 by 0.01 box.
 */
using Planet.Model.Map;

namespace Planet.Model.Entity
{
    public class ArrowEntity : MapEntity, IArrowEntity
    {
        public ArrowEntity(IMap map) : base(map)
        {
            IsGravity = true;
        }

        public override float Height
        {
            get { return 0.01f; }
        }

        public override float Width
        {
            get { return 0.01f; }
        }
    }
}
