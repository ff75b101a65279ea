namespace Planet.Model.Entity
{
	/// <summary>
	/// A chick: the young of a chicken.
	/// </summary>
	public interface IChickMob : IChickenMob, IBreedableMobEntity, IMobEntity, ILivingMapEntity, IMapEntity, IEntity
	{
	}
}
