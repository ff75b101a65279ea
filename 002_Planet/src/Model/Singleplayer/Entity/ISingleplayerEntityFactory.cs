/*
 * Creates singleplayer entities from either a protocol map entity type or an internal entity type.
 */
using protocol;

namespace Planet.Model.Singleplayer.Entity
{
	public interface ISingleplayerEntityFactory : Zenjector.Interface.IFactory, Zenjector.Interface.IReleasable
	{
		ISingleplayerEntity CreateEntity(pMapEntityType type);
		ISingleplayerEntity CreateEntity(Planet.Enums.EntityType entityType);
	}
}
