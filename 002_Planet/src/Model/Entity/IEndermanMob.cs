namespace Planet.Model.Entity
{
	/// <summary>
	/// An enderman, as the views see it.
	/// </summary>
	public interface IEndermanMob : IMobEntity, ILivingMapEntity, IMapEntity, IEntity
	{
	}
}
