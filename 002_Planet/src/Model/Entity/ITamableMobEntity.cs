/*
 * A breedable mob whose TamingState can be read and set.
 */
using Planet.Enums;

namespace Planet.Model.Entity
{
	public interface ITamableMobEntity : IBreedableMobEntity, IMobEntity, ILivingMapEntity, IMapEntity, IEntity
	{
		TamingState TamingState
		{
			get;
			set;
		}
	}
}
