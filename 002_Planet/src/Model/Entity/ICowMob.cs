namespace Planet.Model.Entity
{
	/// <summary>
	/// A cow that can be bred.
	/// </summary>
	public interface ICowMob : IBreedableMobEntity, IMobEntity, ILivingMapEntity, IMapEntity, IEntity
	{
	}
}
