/*
 * A mob whose hunger state outside code sets through SetHungry; there is no getter for it.
 */
namespace Planet.Model.Entity
{
	public interface IBreedableMobEntity : IMobEntity, ILivingMapEntity, IMapEntity, IEntity
	{
		void SetHungry(bool isHungry);
	}
}
