namespace Planet.Model.Entity
{
	/// <summary>
	/// The young of an ostrich.
	/// </summary>
	public interface IOstrichBabyMob : IOstrichMob, IBreedableMobEntity, IMobEntity, ILivingMapEntity, IMapEntity, IEntity
	{
	}
}
