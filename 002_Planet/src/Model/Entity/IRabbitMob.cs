namespace Planet.Model.Entity
{
	/// <summary>
	/// A rabbit that can be bred.
	/// </summary>
	public interface IRabbitMob : IBreedableMobEntity, IMobEntity, ILivingMapEntity, IMapEntity, IEntity
	{
	}
}
