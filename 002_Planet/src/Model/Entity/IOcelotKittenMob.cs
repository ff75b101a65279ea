namespace Planet.Model.Entity
{
	/// <summary>
	/// An ocelot kitten: the young of an ocelot, tamable like it.
	/// </summary>
	public interface IOcelotKittenMob : IOcelotMob, ITamableMobEntity, IBreedableMobEntity, IMobEntity, ILivingMapEntity, IMapEntity, IEntity
	{
	}
}
