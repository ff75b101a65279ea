/*
 * Builds a walking path for an entity over the block map and classifies the blocks that an
 * entity-sized box would occupy. A public CreateEntityPathTo call resets the point cache and
 * working path. It then turns the entity's bounding box and the target into integer start and
 * target points, seeds the start in AddToPath, and converts the chain of Previous links ending at
 * the target into a PathEntity. GetCollideBlockType scans the box and returns a code. GetSafePoint
 * uses that code to accept a neighbour, step up onto it or let it fall, and FindPathOptions
 * collects up to four such neighbours into a shared buffer. All working state lives in instance
 * fields and is reset at the start of each build.
 */
using System.Collections.Generic;
using Planet.Model.Entity;
using Planet.Model.Map;
using Planet.Model.Singleplayer.Entity;
using UnityEngine;
using Planet.Model.Map.Block;
using Planet.Model.Map.Block.Material;

namespace Planet.Service.Path
{
    public class PathFinder : IPathFinder
    {
        /// <summary>
        /// When true, a start inside water is lifted to the first non-water block above the entity,
        /// and water pathing is switched off for that build.
        /// </summary>
        private readonly bool _canEntityDrown;
        private readonly bool _isMovementBlockAllowed;
        private readonly bool _isWoddenDoorAllowed;

        private readonly IMap _map;
        private readonly Path _path = new Path();
        /// <summary>
        /// Output buffer reused by FindPathOptions, which writes at most four entries per call
        /// starting at index 0.
        /// </summary>
        private readonly PathPoint[] _pathOptions = new PathPoint[32];
        /// <summary>
        /// Cache keyed by PathPoint.MakeHash, so the same coordinates give back the same PathPoint
        /// instance within one build.
        /// </summary>
        private readonly Dictionary<int, PathPoint> _pointMap = new Dictionary<int, PathPoint>();

        /// <summary>
        /// Not readonly because the private CreateEntityPathTo clears it temporarily for an entity
        /// that can drown and then restores it. The shorter GetCollideBlockType overload reads it.
        /// </summary>
        private bool _isPathingInWater;

        public PathFinder(
            IMap map,
            bool isWoddenDoorAllowed,
            bool isMovementlockAllowed,
            bool isPathingInWater,
            bool canEntityDrown)
        {
            _map = map;
            _isWoddenDoorAllowed = isWoddenDoorAllowed;
            _isMovementBlockAllowed = isMovementlockAllowed;
            _isPathingInWater = isPathingInWater;
            _canEntityDrown = canEntityDrown;
        }

        public IPathEntity CreateEntityPathTo(
            ISingleplayerEntity fromEntity,
            ISingleplayerEntity toEntity,
            float minDistance)
        {
            // Aims at the target's horizontal position and the bottom of its bounding box, passing
            // floats so the private overload is chosen.
            return CreateEntityPathTo(
                fromEntity,
                toEntity.Position.x,
                toEntity.BoundingBox.min.y,
                toEntity.Position.z,
                minDistance);
        }

        public IPathEntity CreateEntityPathTo(
            ISingleplayerEntity entity,
            int x, 
            int y, 
            int z, 
            float maxDistance)
        {
            // Adding 0.5 turns a block coordinate into that block's centre, which is what the
            // float overload expects for x and z.
            return CreateEntityPathTo(entity, x + 0.5f, y + 0.5f, z + 0.5f, maxDistance);
        }

        public int GetCollideBlockType(
            ISingleplayerEntity entity,
            int x, 
            int y, 
            int z, 
            PathPoint pathPoint)
        {
            return GetCollideBlockType(
                entity,
                x,
                y,
                z,
                pathPoint,
                _isPathingInWater,
                _isMovementBlockAllowed,
                _isWoddenDoorAllowed);
        }

        /// <summary>
        /// Return codes: 1 when the box is free; 2 when it is free but contains water; 0 when
        /// blocked by an opaque non-lava block or a disallowed wooden door; -1 on water while
        /// pathingInWater is set; -2 on an opaque lava block while the entity is not in lava.
        /// pathPoint supplies the box size, not a position.
        /// </summary>
        public int GetCollideBlockType(
            ISingleplayerEntity entity,
            int x,
            int y,
            int z,
            PathPoint pathPoint,
            bool pathingInWater,
            bool movementBlockAllowed,
            bool woddenDoorAllowed)
        {
            var isPathingInWater = false;
           
						// Scans pathPoint.X by Y by Z blocks starting at (x, y, z). An entity of
						// width 0.6 and height 1.8 gives a 1 by 2 by 1 box, so two blocks are
						// checked.
						for (var i = x; i < x + pathPoint.X; ++i)
            {
                for (var j = y; j < y + pathPoint.Y; ++j)
                {
                    for (var k = z; k < z + pathPoint.Z; ++k)
                    {
                        var blockData = _map.GetBlockData(i, j, k);
                        var id = blockData.Id;

                        // Ids of 0 or less are treated as empty and skipped.
                        if (id > 0)
                        {
                            switch (id)
                            {
                                case (int)BlockId.Water:
                                case (int)BlockId.StillWater:
                                {
                                    if (pathingInWater)
                                    {
                                        return -1;
                                    }

                                    // Water does not stop the scan; it only turns a final result
                                    // of 1 into 2.
                                    isPathingInWater = true;
                                    break;
                                }
                                // A wooden door blocks when doors are not allowed and bit 4 of its
                                // metadata is clear.
                                case (int)BlockId.WoodenDoor when !woddenDoorAllowed && (blockData.Metadata & 4) != 4:
                                    return 0;
                            }

                            if (blockData.IsOpaque)
                            {
                                // With movementBlockAllowed false, every opaque block blocks. With
                                // it true, the only opaque block let through is a wooden door
                                // whose metadata bit 4 is set.
                                if (!movementBlockAllowed ||
									((id == (int)BlockId.WoodenDoor && (blockData.Metadata & 4) != 4) ||
									id != (int)BlockId.WoodenDoor))
                                {
                                    // Opaque lava blocks only an entity that is not already in
                                    // lava. For an entity in lava the scan continues.
                                    if (_map.GetBlock(blockData.Id).Material != BlockMaterial.Lava)
                                    {
                                        return 0;
                                    }

                                    if (!entity.IsInLava)
                                    {
                                        return -2;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return !isPathingInWater ? 1 : 2;
        }

        /// <summary>
        /// Seeds the start with zero travelled distance and its squared distance to the target, and
        /// resets the working path to hold only the start. It then builds the result from the
        /// Previous chain that ends at end.
        /// </summary>
        private IPathEntity AddToPath(IEntity entity, PathPoint start, PathPoint end, PathPoint unused, float maxDistance)
        {
            start.TotalPathDistance = 0f;
            start.DistanceToNext = start.SqrDistanceTo(end);
            start.DistanceToTarget = start.DistanceToNext;
            _path.ClearPath();
            _path.AddPoint(start);

            return CreateEntityPath(start, end);
        }

        /// <summary>
        /// Walks end's Previous links twice: once to count, then again to fill the array from the
        /// back, so index 0 holds the chain's first point and the last index holds end. For a chain
        /// a &lt;- b &lt;- end, count is 3 and the array becomes [a, b, end].
        /// </summary>
        private PathEntity CreateEntityPath(PathPoint start, PathPoint end)
        {
            var count = 1;
            var iter = end;

            while (iter.Previous != null)
            {
                ++count;
                iter = iter.Previous;
            }
            
            var points = new IPathPoint[count];
            iter = end;
            points[--count] = end;
            while (iter.Previous != null)
            {
                iter = iter.Previous;
                points[--count] = iter;
            }

            return new PathEntity(points);
        }

        private IPathEntity CreateEntityPathTo(
            ISingleplayerEntity entity,
            float x, 
            float y, 
            float z, 
            float maxDistance)
        {
            // Clearing the cache means points from an earlier build are not reused, so their links
            // and distances cannot carry into this one.
            _path.ClearPath();
            _pointMap.Clear();
            var pathingInWater = _isPathingInWater;
            // Rounds the feet height to the nearest block: a bounding-box bottom of 64.4 gives 64,
            // and 64.6 gives 65.
            var boundingBoxMinY = MathU.FloorToInt(entity.BoundingBox.min.y + 0.5f);
            if (_canEntityDrown && entity.IsInWater)
            {
                // Starts from the truncated bottom and climbs while the block in the entity's
                // column is water, so the start sits on the first block above the water.
                boundingBoxMinY = (int)entity.BoundingBox.min.y;
                var getBlockId = _map.GetBlock(
                    MathU.FloorToInt(entity.Position.x),
                    boundingBoxMinY,
                    MathU.FloorToInt(entity.Position.z)).Id;

                while (getBlockId == (int)BlockId.Water || getBlockId == (int)BlockId.StillWater)
                {
                    ++boundingBoxMinY;
                    getBlockId = _map.GetBlockData(
                            MathU.FloorToInt(entity.Position.x),
                            boundingBoxMinY,
                            MathU.FloorToInt(entity.Position.z)).Id;
                }

                // Water pathing is off for this build; the value saved earlier is written back
                // after AddToPath returns.
                pathingInWater = _isPathingInWater;
                _isPathingInWater = false;
            }

            var openPoint = OpenPoint(MathU.FloorToInt(entity.BoundingBox.min.x), boundingBoxMinY, MathU.FloorToInt(entity.BoundingBox.min.z));
            // x and z are the target's centre, so half the width is subtracted to reach its
            // corner. For example, x 10.5 with width 0.6 gives floor(10.2) = 10.
            var targetPoint = OpenPoint(MathU.FloorToInt(x - entity.Width * 0.5f), MathU.FloorToInt(y), MathU.FloorToInt(z - entity.Width * 0.5f));
            // Box size for GetCollideBlockType; each dimension has 1 added before flooring.
            var pathPoint = new PathPoint(MathU.FloorToInt(entity.Width + 1.0f), MathU.FloorToInt(entity.Height + 1.0f), MathU.FloorToInt(entity.Width + 1.0f));
            var result = AddToPath(entity, openPoint, targetPoint, pathPoint, maxDistance);
            _isPathingInWater = pathingInWater;

            return result;
        }

        private int FindPathOptions(ISingleplayerEntity entity, PathPoint currentPoint, PathPoint pathPoint1, PathPoint targetPoint, float maxDistance)
        {
            var distance = 0;
            byte stepHeight = 0;
            // If the space one block above the current point is free, neighbours may be entered
            // one block higher.
            var upperCollideBlockType = GetCollideBlockType(entity, currentPoint.X, currentPoint.Y + 1, currentPoint.Z, pathPoint1);
            if (upperCollideBlockType == 1)
                stepHeight = 1;

            // Probes the four horizontal neighbours in the order +Z, -X, +X, -Z.
            var safePoint = GetSafePoint(entity, currentPoint.X, currentPoint.Y, currentPoint.Z + 1, pathPoint1, stepHeight);
            var safePoint2 = GetSafePoint(entity, currentPoint.X - 1, currentPoint.Y, currentPoint.Z, pathPoint1, stepHeight);
            var safePoint3 = GetSafePoint(entity, currentPoint.X + 1, currentPoint.Y, currentPoint.Z, pathPoint1, stepHeight);
            var safePoint4 = GetSafePoint(entity, currentPoint.X, currentPoint.Y, currentPoint.Z - 1, pathPoint1, stepHeight);
            // Squared so it can be compared with SqrDistanceTo. Neighbours outside this radius of
            // the target, or with IsFirst set, are dropped.
            maxDistance *= maxDistance;
            if (safePoint != null && !safePoint.IsFirst && safePoint.SqrDistanceTo(targetPoint) < maxDistance)
                _pathOptions[distance++] = safePoint;

            if (safePoint2 != null && !safePoint2.IsFirst && safePoint2.SqrDistanceTo(targetPoint) < maxDistance)
                _pathOptions[distance++] = safePoint2;

            if (safePoint3 != null && !safePoint3.IsFirst && safePoint3.SqrDistanceTo(targetPoint) < maxDistance)
                _pathOptions[distance++] = safePoint3;

            if (safePoint4 != null && !safePoint4.IsFirst && safePoint4.SqrDistanceTo(targetPoint) < maxDistance)
                _pathOptions[distance++] = safePoint4;

            return distance;
        }

        /// <summary>
        /// Returns the neighbour to move into, or null. Free space (1) is accepted at the same
        /// height; otherwise, when distance is positive, the space that many blocks higher is
        /// tried. An accepted point then drops while the space below is free. Water space (2) is
        /// returned at once without dropping.
        /// </summary>
        private PathPoint GetSafePoint(ISingleplayerEntity entity, int x, int y, int z, PathPoint pathPoint, int distance)
        {
            PathPoint safePoint = null;
            var collideBlockType = GetCollideBlockType(entity, x, y, z, pathPoint);
            if (collideBlockType == 2)
                return OpenPoint(x, y, z);
            
            if (collideBlockType == 1)
                safePoint = OpenPoint(x, y, z);

            if (safePoint == null && distance > 0 && collideBlockType != -3 && collideBlockType != -4 && GetCollideBlockType(entity, x, y + distance, z, pathPoint) == 1)
            {
                safePoint = OpenPoint(x, y + distance, z);
                y += distance;
            }

            if (safePoint != null)
            {
                var fallDistance = 0;
                var belowCollideBlockType = 0;
                // With SafeDistance 3, the point may drop three blocks; a fourth free space below
                // returns null.
                while (y > 0)
                {
                    belowCollideBlockType = GetCollideBlockType(entity, x, y - 1, z, pathPoint);
                    // While water pathing is on, landing on water rejects the point.
                    if (_isPathingInWater && belowCollideBlockType == -1)
                        return null;
                    
                    if (belowCollideBlockType != 1)
                        break;

                    if (fallDistance++ >= entity.SafeDistance)
                        return null;
                    
                    --y;
                    if (y > 0)
                        safePoint = OpenPoint(x, y, z);
                }

                // Landing on lava the entity is not in rejects the point; any other blocking code
                // ends the fall at the current height.
                if (belowCollideBlockType == -2)
                    return null;
            }

            return safePoint;
        }

        /// <summary>
        /// Returns the cached point for these coordinates, creating it on first request, so
        /// neighbour probes share instances with the start and target.
        /// </summary>
        private PathPoint OpenPoint(int x, int y, int z)
        {
            var key = PathPoint.MakeHash(x, y, z);
            _pointMap.TryGetValue(key, out var pathPoint);
            if (pathPoint == null)
            {
                pathPoint = new PathPoint(x, y, z);
                _pointMap.Add(key, pathPoint);
            }

            return pathPoint;
        }
    }
}
