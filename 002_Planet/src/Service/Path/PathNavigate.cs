using Planet.Model.Map;
using Planet.Model.Singleplayer.Entity;
using UnityEngine;

namespace Planet.Service.Path
{
    /// <summary>
    /// Keeps a mob's current path and each update hands the next point of it to the mob's move
    /// helper. A mob that has not moved 1.5 blocks in 100 updates drops its path.
    /// </summary>
    public class PathNavigate : IPathNavigate
    {
        private const int StuckCheckTicks = 100;

        private readonly IMob _entity;
        private readonly IMap _map;
        private readonly float _searchRange;

        /// <summary>
        /// Counts every update, even ones with no path, so the stuck window is measured in updates.
        /// </summary>
        private int _totalTicks;
        private int _ticksAtLastPos;
        private Vector3 _lastPosCheck;

        public PathNavigate(IMob entity, IMap map, float searchRange)
        {
            _entity = entity;
            _map = map;
            _searchRange = searchRange;
        }

        public bool AvoidsWater { get; set; }

        public bool CanPassClosedWoodenDoors { get; set; }

        public bool CanPassOpenWoodenDoors { get; set; }

        public bool CanSwim { get; set; }

        public IPathEntity CurrentPath { get; private set; }

        public bool IsAvoidSun { get; set; }

        public float Speed { get; set; }

        public void ClearPathEntity()
        {
            CurrentPath = null;
        }

        public IPathEntity GetPathToEntityLiving(ISingleplayerEntity livingEntity)
        {
            return CanNavigate() ? CreatePathFinder().CreateEntityPathTo(_entity, livingEntity, _searchRange) : null;
        }

        /// <summary>
        /// ignore skips the ground and swimming check. y is truncated while x and z are floored, so
        /// for -0.5 the block is 0 in y but -1 in x and z.
        /// </summary>
        public IPathEntity GetPathToXYZ(float x, float y, float z, bool ignore = false)
        {
            if (!ignore && !CanNavigate())
                return null;

            return CreatePathFinder().CreateEntityPathTo(_entity, Mathf.FloorToInt(x), (int)y, Mathf.FloorToInt(z), _searchRange);
        }

        public bool NoPath()
        {
            return CurrentPath == null || CurrentPath.IsFinished;
        }

        public void OnUpdateNavigation()
        {
            ++_totalTicks;

            if (NoPath())
                return;

            PathFollow();

            // PathFollow may have cleared the path, or reached its end, so it is checked again
            // before moving.
            if (!NoPath())
                _entity.MoveHelper.SetMoveTo(CurrentPath.GetPosition(_entity), Speed);
        }

        public bool SetPath(IPathEntity pathEntity, float speed, bool ignoreSunFear = false)
        {
            if (pathEntity == null)
            {
                CurrentPath = null;
                return false;
            }

            // The same path keeps the current object and the progress made along it.
            if (!pathEntity.IsSamePath(CurrentPath))
                CurrentPath = pathEntity;

            if (IsAvoidSun && !ignoreSunFear)
                RemoveSunnyPath();

            // A path cut down to nothing returns false and leaves the speed and the stuck window
            // unchanged.
            if (CurrentPath.PathLength == 0)
                return false;

            Speed = speed;
            // Restarts the stuck window from the moment the path is set.
            _ticksAtLastPos = _totalTicks;
            _lastPosCheck = _entity.Position;
            return true;
        }

        public bool TryMoveToEntityLiving(ISingleplayerEntity livingEntity, float speed)
        {
            var path = GetPathToEntityLiving(livingEntity);
            return path != null && SetPath(path, speed);
        }

        public bool TryMoveToXYZ(float x, float y, float z, float speed, bool ignoreSunFear = false, bool ignoreOnGround = false)
        {
            var path = GetPathToXYZ(Mathf.FloorToInt(x), (int)y, Mathf.FloorToInt(z), ignoreOnGround);
            return SetPath(path, speed, ignoreSunFear);
        }

        /// <summary>
        /// A path is planned only on the ground, or in water or lava for a mob that can swim.
        /// </summary>
        private bool CanNavigate()
        {
            // && binds tighter than ||: on the ground is always enough, while water or lava counts
            // only with CanSwim.
            return _entity.IsGrounded || CanSwim && (_entity.IsInWater || _entity.IsInLava);
        }

        private PathFinder CreatePathFinder()
        {
            return new PathFinder(_map, CanPassOpenWoodenDoors, CanPassClosedWoodenDoors, AvoidsWater, CanSwim);
        }

        /// <summary>
        /// Skips every point the mob already stands within its width of, on its own height, and
        /// drops the path when the mob is stuck.
        /// </summary>
        private void PathFollow()
        {
            var position = _entity.Position;
            // Only points at the mob's own block height are candidates; the scan stops at the
            // first point on another height.
            var length = CurrentPath.PathLength;

            for (var i = CurrentPath.CurrentPathIndex; i < CurrentPath.PathLength; ++i)
            {
                if (CurrentPath.GetPathPointFromIndex(i).Y != (int)position.y)
                {
                    length = i;
                    break;
                }
            }

            var widthSqr = _entity.Width * _entity.Width;
            // Advances past the last point that is within reach, even if earlier ones are not.
            // With width 0.6 the limit is 0.36, so a point 0.5 away counts.
            for (var i = CurrentPath.CurrentPathIndex; i < length; ++i)
            {
                if ((position - CurrentPath.GetVectorFromIndex(_entity, i)).sqrMagnitude < widthSqr)
                    CurrentPath.CurrentPathIndex = i + 1;
            }

            // 2.25 is 1.5 squared: moving less than 1.5 blocks in more than 100 updates drops the
            // path.
            if (_totalTicks - _ticksAtLastPos > StuckCheckTicks)
            {
                if ((position - _lastPosCheck).sqrMagnitude < 2.25f)
                    ClearPathEntity();

                // Reset whether or not the path was dropped, so each window is checked on its own.
                _ticksAtLastPos = _totalTicks;
                _lastPosCheck = position;
            }
        }

        /// <summary>
        /// Cuts the path at its first point under the open sky, unless the mob already stands in
        /// the sun.
        /// </summary>
        private void RemoveSunnyPath()
        {
            // Tests the block at foot height, the bounding box bottom plus 0.5, truncated.
            if (_map.CanBlockSeeTheSky(Mathf.FloorToInt(_entity.Position.x), (int)(_entity.BoundingBox.min.y + 0.5f), Mathf.FloorToInt(_entity.Position.z)))
                return;

            for (var i = 0; i < CurrentPath.PathLength; ++i)
            {
                var point = CurrentPath.GetPathPointFromIndex(i);
                if (_map.CanBlockSeeTheSky(point.X, point.Y, point.Z))
                {
                    // Keeps the points before the first sunny one; a cut at 0 leaves an empty
                    // path, and SetPath then returns false.
                    CurrentPath.PathLength = i;
                    return;
                }
            }
        }
    }
}
