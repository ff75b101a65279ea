namespace Planet.Model.Entity
{
	/// <summary>
	/// An ostrich that can be bred.
	/// </summary>
	public interface IOstrichMob : IBreedableMobEntity, IMobEntity, ILivingMapEntity, IMapEntity, IEntity
	{
	}
}
