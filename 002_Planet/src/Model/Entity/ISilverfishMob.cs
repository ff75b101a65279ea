namespace Planet.Model.Entity
{
	/// <summary>
	/// A silverfish, as the views see it.
	/// </summary>
	public interface ISilverfishMob : IMobEntity, ILivingMapEntity, IMapEntity, IEntity
	{
	}
}
