namespace Planet.Model.Entity
{
	/// <summary>
	/// A skeleton, as the views see it.
	/// </summary>
	public interface ISkeletonMob : IMobEntity, ILivingMapEntity, IMapEntity, IEntity
	{
	}
}
