namespace Planet.Model.Entity
{
	/// <summary>
	/// A wolf cub: the young of a wolf.
	/// </summary>
	public interface IWolflingMob : IWolfMob, ITamableMobEntity, IBreedableMobEntity, IMobEntity, ILivingMapEntity, IMapEntity, IEntity
	{
	}
}
