namespace Planet.Model.Entity
{
	/// <summary>
	/// A baby zombie pigman.
	/// </summary>
	public interface IZombiePigmanBabyMob : IMobEntity, ILivingMapEntity, IMapEntity, IEntity
	{
	}
}
