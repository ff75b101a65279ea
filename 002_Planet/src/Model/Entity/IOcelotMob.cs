namespace Planet.Model.Entity
{
	/// <summary>
	/// An ocelot that can be tamed.
	/// </summary>
	public interface IOcelotMob : ITamableMobEntity, IBreedableMobEntity, IMobEntity, ILivingMapEntity, IMapEntity, IEntity
	{
	}
}
