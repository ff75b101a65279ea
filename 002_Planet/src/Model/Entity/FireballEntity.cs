using Planet.Model.Map;

namespace Planet.Model.Entity
{
    /// <summary>
    /// A fireball: a 1-block box flying straight, without gravity.
    /// </summary>
    public class FireballEntity : MapEntity, IFireballEntity
    {
        public FireballEntity(IMap map) : base(map)
        {
            IsGravity = false;
        }

        public override float Height
        {
            get { return 1f; }
        }

        public override float Width
        {
            get { return 1f; }
        }
    }
}
