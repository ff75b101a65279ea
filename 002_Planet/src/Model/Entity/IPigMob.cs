namespace Planet.Model.Entity
{
	/// <summary>
	/// A pig that can be bred.
	/// </summary>
	public interface IPigMob : IBreedableMobEntity, IMobEntity, ILivingMapEntity, IMapEntity, IEntity
	{
	}
}
