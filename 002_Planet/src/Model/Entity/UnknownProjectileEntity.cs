using Planet.Model.Map;

namespace Planet.Model.Entity
{
    /// <summary>
    /// A projectile of a kind this client does not know, moved like the thrown ones.
    /// </summary>
    public class UnknownProjectileEntity : MapEntity, IUnknownProjectileEntity
    {
        public UnknownProjectileEntity(IMap map) : base(map)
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
