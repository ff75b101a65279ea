namespace Planet.Model.Entity
{
	/// <summary>
	/// A zombie, as the views see it.
	/// </summary>
	public interface IZombieMob : IMobEntity, ILivingMapEntity, IMapEntity, IEntity
	{
	}
}
