namespace Planet.Model.Entity
{
	/// <summary>
	/// A calf: the young of a cow.
	/// </summary>
	public interface ICalfMob : ICowMob, IBreedableMobEntity, IMobEntity, ILivingMapEntity, IMapEntity, IEntity
	{
	}
}
