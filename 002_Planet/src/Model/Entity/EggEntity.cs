using Planet.Model.Map;

namespace Planet.Model.Entity
{
    /// <summary>
    /// A thrown egg: a 0.25 box falling under gravity.
    /// </summary>
    public class EggEntity : MapEntity, IEggEntity
    {
        public EggEntity(IMap map) : base(map)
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
