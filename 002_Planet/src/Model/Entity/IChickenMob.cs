namespace Planet.Model.Entity
{
	/// <summary>
	/// A chicken that can be bred.
	/// </summary>
	public interface IChickenMob : IBreedableMobEntity, IMobEntity, ILivingMapEntity, IMapEntity, IEntity
	{
	}
}
