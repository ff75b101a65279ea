/*
 * A breedable mob with a settable tint index and a wool on/off flag.
 */
namespace Planet.Model.Entity
{
	public interface ISheepMob : IBreedableMobEntity, IMobEntity, ILivingMapEntity, IMapEntity, IEntity
	{
		int IndexTint
		{
			get;
			set;
		}
		bool WoolEnabled
		{
			get;
			set;
		}
	}
}
