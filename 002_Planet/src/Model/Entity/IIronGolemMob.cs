namespace Planet.Model.Entity
{
	/// <summary>
	/// An iron golem; it counts as tamed by the player who built it.
	/// </summary>
	public interface IIronGolemMob : ITamableMobEntity, IBreedableMobEntity, IMobEntity, ILivingMapEntity, IMapEntity, IEntity
	{
	}
}
