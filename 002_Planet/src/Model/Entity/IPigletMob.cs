namespace Planet.Model.Entity
{
	/// <summary>
	/// A piglet: the young of a pig.
	/// </summary>
	public interface IPigletMob : IPigMob, IBreedableMobEntity, IMobEntity, ILivingMapEntity, IMapEntity, IEntity
	{
	}
}
