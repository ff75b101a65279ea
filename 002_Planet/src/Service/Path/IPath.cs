/*
 * Stores PathPoint entries that can be added, re-weighted by distance, dequeued or cleared; Count
 * is settable.
 */
namespace Planet.Service.Path {

	internal interface IPath {
		int Count { get; set; }
		bool IsPathEmpty { get; }

		PathPoint AddPoint(PathPoint pathPoint);
		void ChangeDistance(PathPoint pathPoint, float distance);
		void ClearPath();
		PathPoint Dequeue();
	}
}
