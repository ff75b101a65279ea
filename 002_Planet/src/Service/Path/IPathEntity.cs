/*
 * Describes a computed path as an array of IPathPoint plus a current index. Callers read points or
 * world positions by index, advance with IncrementPathIndex, and compare paths or destinations.
 */
using UnityEngine;
using Planet.Model.Entity;

namespace Planet.Service.Path {
	public interface IPathEntity {
		int CurrentPathIndex { get; set; }
		IPathPoint FinalPathPoint { get; }

		bool IsFinished { get; }
		int PathLength { get; set; }
		IPathPoint[] Points { get; }

		IPathPoint GetPathPointFromIndex(int index);
		UnityEngine.Vector3 GetPosition(IEntity entity);
		UnityEngine.Vector3 GetVectorFromIndex(IEntity entity, int index);
		void IncrementPathIndex();
		bool IsDestinationSame(UnityEngine.Vector3 vec3);

		bool IsSamePath(IPathEntity pathEntity);
	}
}
