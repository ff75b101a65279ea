/*
 * Describes one node on a path at integer X, Y and Z coordinates, linked back through Previous. It
 * carries its distance to the next point, to the target and along the whole path, plus Equals and
 * GetHashCode members.
 */
namespace Planet.Service.Path {

    public interface IPathPoint {
		float DistanceToNext { get; set; }
		float DistanceToTarget { get; set; }
		int Hash { get; }
		int Index { get; set; }
		bool IsAsigned { get; }
		bool IsFirst { get; set; }
		UnityEngine.Vector3 PointVec { get; }
		PathPoint Previous { get; set; }
		float TotalPathDistance { get; set; }
		int X { get; }
		int Y { get; }
		int Z { get; }

		float DistanceTo(PathPoint pathPoint);
		bool Equals(object obj);
		int GetHashCode();
		float SqrDistanceTo(PathPoint pathPoint);
		string ToString();
	}
}
