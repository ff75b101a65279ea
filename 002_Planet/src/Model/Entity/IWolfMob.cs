namespace Planet.Model.Entity
{
	/// <summary>
	/// A wolf that can be tamed.
	/// </summary>
	public interface IWolfMob : ITamableMobEntity, IBreedableMobEntity, IMobEntity, ILivingMapEntity, IMapEntity, IEntity
	{
	}
}
