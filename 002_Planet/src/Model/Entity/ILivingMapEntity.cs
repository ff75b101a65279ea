/*
 * Adds a settable Dead flag and an attack check that takes a byte state per chunk.
 */
namespace Planet.Model.Entity
{
	public interface ILivingMapEntity : IMapEntity, IEntity
	{
		bool Dead
		{
			get;
			set;
		}
		bool CanBeAttacked(byte playerChunkAttackMobAllowedState);
	}
}
