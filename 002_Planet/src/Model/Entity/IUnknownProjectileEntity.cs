namespace Planet.Model.Entity
{
	/// <summary>
	/// A projectile of a kind this client does not know.
	/// </summary>
	public interface IUnknownProjectileEntity : IMapEntity, IEntity
	{
	}
}
