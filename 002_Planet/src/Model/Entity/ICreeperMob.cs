namespace Planet.Model.Entity
{
	/// <summary>
	/// A creeper, as the views see it.
	/// </summary>
	public interface ICreeperMob : IMobEntity, ILivingMapEntity, IMapEntity, IEntity
	{
	}
}
