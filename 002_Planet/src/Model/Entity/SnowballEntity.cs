using Planet.Model.Map;

namespace Planet.Model.Entity
{
    /// <summary>
    /// A thrown snowball: a 0.25 box falling under gravity.
    /// </summary>
    public class SnowballEntity : MapEntity, ISnowballEntity
    {
        public SnowballEntity(IMap map) : base(map)
        {
            IsGravity = true;
        }

        public override float Height
        {
            get { return 0.25f; }
        }

        public override float Width
        {
            get { return 0.25f; }
        }
    }
}
