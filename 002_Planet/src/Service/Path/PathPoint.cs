using UnityEngine;

namespace Planet.Service.Path
{
    /// <summary>
    /// One cell of a path search. Index is the point's place in the Path heap, -1 while it is not
    /// queued; Previous links back to the start once the search reaches the point.
    /// </summary>
    public class PathPoint : IPathPoint
    {
        public PathPoint(int x, int y, int z)
        {
            X = x;
            Y = y;
            Z = z;
            Index = -1;
            Hash = MakeHash(x, y, z);
        }

        public float DistanceToNext { get; set; }

        public float DistanceToTarget { get; set; }

        public int Hash { get; private set; }

        public int Index { get; set; }

        public bool IsAsigned => Index >= 0;

        public bool IsFirst { get; set; }

        public Vector3 PointVec => new Vector3(X, Y, Z);

        public PathPoint Previous { get; set; }

        public float TotalPathDistance { get; set; }

        public int X { get; private set; }

        public int Y { get; private set; }

        public int Z { get; private set; }

        /// <summary>
        /// Packs a cell into one int: y in the low byte, x and z in 12 bits each, so two cells share
        /// a hash only when they lie 4096 blocks apart, far beyond any search range.
        /// </summary>
        public static int MakeHash(int x, int y, int z)
        {
            return (y & 255) | ((x & 4095) << 8) | ((z & 4095) << 20);
        }

        public float DistanceTo(PathPoint pathPoint)
        {
            return Mathf.Sqrt(SqrDistanceTo(pathPoint));
        }

        public float SqrDistanceTo(PathPoint pathPoint)
        {
            float dx = pathPoint.X - X;
            float dy = pathPoint.Y - Y;
            float dz = pathPoint.Z - Z;
            return dx * dx + dy * dy + dz * dz;
        }

        public override bool Equals(object obj)
        {
            var other = obj as PathPoint;
            return other != null && Hash == other.Hash && X == other.X && Y == other.Y && Z == other.Z;
        }

        public override int GetHashCode()
        {
            return Hash;
        }

        public override string ToString()
        {
            return X + ", " + Y + ", " + Z;
        }
    }
}
