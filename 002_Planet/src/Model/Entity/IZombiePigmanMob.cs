namespace Planet.Model.Entity
{
	/// <summary>
	/// A zombie pigman, as the views see it.
	/// </summary>
	public interface IZombiePigmanMob : IMobEntity, ILivingMapEntity, IMapEntity, IEntity
	{
	}
}
