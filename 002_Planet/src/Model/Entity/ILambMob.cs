namespace Planet.Model.Entity
{
	/// <summary>
	/// A lamb: the young of a sheep.
	/// </summary>
	public interface ILambMob : ISheepMob, IBreedableMobEntity, IMobEntity, ILivingMapEntity, IMapEntity, IEntity
	{
	}
}
