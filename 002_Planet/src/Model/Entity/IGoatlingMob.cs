namespace Planet.Model.Entity
{
	/// <summary>
	/// The young of a goat.
	/// </summary>
	public interface IGoatlingMob : IGoatMob, IBreedableMobEntity, IMobEntity, ILivingMapEntity, IMapEntity, IEntity
	{
	}
}
