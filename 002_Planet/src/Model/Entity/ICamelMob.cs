namespace Planet.Model.Entity
{
	/// <summary>
	/// A camel that can be bred.
	/// </summary>
	public interface ICamelMob : IBreedableMobEntity, IMobEntity, ILivingMapEntity, IMapEntity, IEntity
	{
	}
}
