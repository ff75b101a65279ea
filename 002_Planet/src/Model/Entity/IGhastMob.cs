namespace Planet.Model.Entity
{
	/// <summary>
	/// A ghast, as the views see it.
	/// </summary>
	public interface IGhastMob : IMobEntity, ILivingMapEntity, IMapEntity, IEntity
	{
	}
}
