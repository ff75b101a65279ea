namespace Planet.Model.Entity
{
	/// <summary>
	/// A spider, as the views see it.
	/// </summary>
	public interface ISpiderMob : IMobEntity, ILivingMapEntity, IMapEntity, IEntity
	{
	}
}
