namespace Planet.Model.Entity
{
	/// <summary>
	/// A blaze, as the views see it.
	/// </summary>
	public interface IBlazeMob : IMobEntity, ILivingMapEntity, IMapEntity, IEntity
	{
	}
}
