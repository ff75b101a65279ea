namespace Planet.Model.Entity
{
	/// <summary>
	/// The young of a rabbit.
	/// </summary>
	public interface IRabbitChildMob : IRabbitMob, IBreedableMobEntity, IMobEntity, ILivingMapEntity, IMapEntity, IEntity
	{
	}
}
