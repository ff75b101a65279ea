/*
 * A mob whose Initialize takes an integer size.
 */
namespace Planet.Model.Entity
{
	public interface ISlimeMob : IMobEntity, ILivingMapEntity, IMapEntity, IEntity
	{
		void Initialize(int size);
	}
}
