/*
 * Builds IPathEntity paths for single-player entities, either toward another entity or toward
 * integer block coordinates, and classifies the block an entity would collide with.
 */
using Planet.Model.Singleplayer.Entity;

namespace Planet.Service.Path {
	public interface IPathFinder {
		IPathEntity CreateEntityPathTo(ISingleplayerEntity fromEntity, ISingleplayerEntity toEntity, float minDistance);
		IPathEntity CreateEntityPathTo(ISingleplayerEntity entity, int x, int y, int z, float maxDistance);
		/// <summary>
		/// Shorter overload that omits the water, movement-block and wooden-door flags of the next
		/// one.
		/// </summary>
		int GetCollideBlockType(ISingleplayerEntity entity, int x, int y, int z, PathPoint pathPoint);
		int GetCollideBlockType(ISingleplayerEntity entity, int x, int y, int z, PathPoint pathPoint, bool pathingInWater, bool movementBlockAllowed, bool woddenDoorAllowed);
	}
}
