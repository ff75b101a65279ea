namespace Planet.Model.Entity
{
	/// <summary>
	/// A goat that can be bred.
	/// </summary>
	public interface IGoatMob : IBreedableMobEntity, IMobEntity, ILivingMapEntity, IMapEntity, IEntity
	{
	}
}
