/*
 * Holds a fixed sequence of grid points produced by path finding, plus a cursor that an entity
 * advances as it walks. Callers read the current waypoint as a world position centred for the
 * entity's width. They call IncrementPathIndex after reaching it and stop once IsFinished is true.
 * The remaining members compare destinations or whole paths, so a caller can tell whether a new
 * path differs from this one.
 */
using Planet.Model.Entity;
using UnityEngine;

namespace Planet.Service.Path
{
    public class PathEntity : IPathEntity
    {
        public PathEntity(IPathPoint[] arrayOfPathPoint)
        {
            Points = arrayOfPathPoint;
            PathLength = arrayOfPathPoint.Length;
        }

        public int CurrentPathIndex { get; set; }

        /// <summary>
        /// Null for an empty path, and IsDestinationSame relies on that.
        /// </summary>
        public IPathPoint FinalPathPoint => PathLength > 0 ? Points[PathLength - 1] : null;

        public bool IsFinished => CurrentPathIndex >= PathLength;

        public int PathLength { get; set; }

        public IPathPoint[] Points { get; private set; }

        public IPathPoint GetPathPointFromIndex(int index)
        {
            return Points[index];
        }

        /// <summary>
        /// Only valid while IsFinished is false, because the index goes straight into Points.
        /// </summary>
        public Vector3 GetPosition(IEntity entity)
        {
            return GetVectorFromIndex(entity, CurrentPathIndex);
        }

        public Vector3 GetVectorFromIndex(IEntity entity, int index)
        {
            // Shifts the block corner by half of (Width + 1); with Width 0.6 the offset is 0.8, so
            // X 10 becomes 10.8. Y stays at the block's base.
            var x = Points[index].X + (entity.Width + 1f) * 0.5f;
            var y = Points[index].Y;
            var z = Points[index].Z + (entity.Width + 1f) * 0.5f;

            return new Vector3(x, y, z);
        }

        public void IncrementPathIndex()
        {
            ++CurrentPathIndex;
        }

        public bool IsDestinationSame(Vector3 vec3)
        {
            var finalPathPoint = FinalPathPoint;
            // Y is ignored and the vector is truncated toward zero, so x 3.9 matches X 3 and x
            // -0.5 matches X 0.
            return finalPathPoint != null && finalPathPoint.X == (int)vec3.x && finalPathPoint.Z == (int)vec3.z;
        }

        public bool IsSamePath(IPathEntity pathEntity)
        {
            if (pathEntity == null)
                return false;

            var points = pathEntity.Points;
            if (points.Length != Points.Length)
                return false;

            // Compares coordinates, not references, so two separately built paths with equal
            // points count as the same.
            for (var i = 0; i < Points.Length; ++i)
                if (Points[i].X != points[i].X || Points[i].Y != points[i].Y || Points[i].Z != points[i].Z)
                    return false;

            return true;
        }
    }
}
