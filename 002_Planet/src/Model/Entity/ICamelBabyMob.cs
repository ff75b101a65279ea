namespace Planet.Model.Entity
{
	/// <summary>
	/// The young of a camel.
	/// </summary>
	public interface ICamelBabyMob : ICamelMob, IBreedableMobEntity, IMobEntity, ILivingMapEntity, IMapEntity, IEntity
	{
	}
}
