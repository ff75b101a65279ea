/*
 * Factory contract that builds enemy views and views for protocol map entities.
 */
using Planet.View.Entity;
using protocol;
using Zenjector.Interface;

namespace Planet.Controller.Entity
{
	public interface IEntityFactory : IFactory
	{
		IEnemyView CreateEnemy();
		IMapEntityView CreateMapEntity(pMapEntity mapEntity);
	}
}
