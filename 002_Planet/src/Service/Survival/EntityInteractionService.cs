/*
 * Answers spatial queries about what the player can touch or hit: which entity a screen tap points
 * at, whether a held block would be placed into an enemy, which stuck arrows, dropped items and
 * enemies are within reach, and where a projectile's ray stops. Every entity query goes through
 * GetEntitiesWithinAABB. It walks the chunklets under a padded box, and a getter delegate appends
 * matching entities from the entity pool's per-chunklet lists. Callers then narrow that list with
 * ray tests, distance limits and CanInteractWithEntity. Reach limits come from the tools service's
 * protocol settings, which are read at construction and refreshed by its
 * ProtocolSettingsInitialized event.
 */
using System;
using System.Collections.Generic;
using Planet.Controller.Entity;
using Planet.Model.Entity;
using Planet.Model.Map;
using Planet.Model.Map.Block;
using Planet.Service.EntityPool;
using Planet.Service.Map;
using Planet.Service.Tools;
using Planet.Tools.Extensions;
using Planet.Tools.Map;
using Planet.View.Entity;
using UnityEngine;
using Zenjector.Interface;

namespace Planet.Service.Survival
{
    public class EntityInteractionService : IEntityInteractionService
    {
        /// <summary>
        /// Growth applied to the placed-block box before searching for enemies, and also the
        /// vertical padding of the chunklet scan in GetEntitiesWithinAABB.
        /// </summary>
        private const float ExpandBoundingBoxBy = 2f;

        private readonly IMap _map;
        private readonly IPlayerController _playerController;
        private readonly IRayBoxCollisionService _rayBoxCollisionService;
        private readonly IToolsService _toolsService;
        /// <summary>
        /// Not readonly because Release hands the pool to the caller and clears this field, after
        /// which entity lookups cannot run.
        /// </summary>
        private IEntityPoolService _entityPoolService;
        private float _maxHitDistance;
        /// <summary>
        /// Kept as the square of _maxHitDistance so it can be compared directly with
        /// SquareDistanceTo results; both are rewritten together whenever settings change.
        /// </summary>
        private float _squareMaxHitDistance;

        public EntityInteractionService(IMap map, IEntityPoolService entityPoolService, IPlayerController playerController, IToolsService toolsService, IRayBoxCollisionService rayBoxCollisionService)
        {
            _map = map;
            _entityPoolService = entityPoolService;
            _playerController = playerController;
            _toolsService = toolsService;
            // The handler repeats the three assignments below, so settings delivered after
            // construction replace these first values.
            _toolsService.ProtocolSettingsInitialized += ToolsServiceOnProtocolSettingsInitialized;
            _maxHitDistance = _toolsService.SetupProtocolSettings.MaxHitDistance;
            _squareMaxHitDistance = _maxHitDistance * _maxHitDistance;
            _playerController.MinTicksBetweenHits = _toolsService.SetupProtocolSettings.MinTicksBetweenHits;
            _rayBoxCollisionService = rayBoxCollisionService;
        }

        /// <summary>
        /// Returns true when the spot where the held block would go overlaps the box of a nearby
        /// enemy, mob or trader. Returns false when no block is held or either raycast misses.
        /// </summary>
        public bool CheckIntersectionBetweenBlockAndEnemies(Vector2 fingerPosition)
        {
            //currently there is only block as pick up-able item, so no need for further checks
            if (_playerController.CurrentItem.IsEmpty || !_playerController.CurrentItem.Item.IsBlock)
                return false;

            var ray = _playerController.ScreenPointToRay(fingerPosition);
            float distance = _playerController.InteractionLength;

            // The two raycasts differ only in their first argument, false and true; both must hit,
            // or the method returns false.
            var asurableBlockPosition = _rayBoxCollisionService.Raycast(false, ray, distance);
            var buildableBlockPosition = _rayBoxCollisionService.Raycast(true, ray, distance);

            if (!asurableBlockPosition.HasValue || !buildableBlockPosition.HasValue)
                return false;

            var bbPosition = asurableBlockPosition.Value;

            var buildableBlockPositionValue = buildableBlockPosition.Value;
            var buildableBlock = _map.GetBlock(buildableBlockPositionValue.X, buildableBlockPositionValue.Y, buildableBlockPositionValue.Z);
            // The buildable position is used only when the block there can be replaced; otherwise
            // the check falls back to the first raycast's position.
            if (buildableBlock != null && buildableBlock.IsReplaceable(buildableBlockPositionValue))
                bbPosition = buildableBlockPositionValue;

            Bounds blockBounds = new Bounds();
            blockBounds.SetMinMax(Vector3.zero + bbPosition, Vector3.one + bbPosition);
            Bounds searchBounds = blockBounds;
            // Bounds.Expand grows the size, so each face moves out by 1. Example: a block at
            // (3,4,5) spans (3,4,5)-(4,5,6) and is searched in (2,3,4)-(5,6,7). The getter matches
            // entities by their centre, so this margin admits entities whose centre is outside the
            // block but whose box may reach it.
            searchBounds.Expand(new Vector3(ExpandBoundingBoxBy, ExpandBoundingBoxBy, ExpandBoundingBoxBy));
            var entityAabbEntities = GetEntitiesWithinAABB(searchBounds, GetEnemiesInBoundingBox);

            // The final test is a real box overlap against the unexpanded block bounds.
            for (var index = 0; index < entityAabbEntities.Count; index++)
                if (blockBounds.Overlaps(entityAabbEntities[index].BoundingBox))
                    return true;
            return false;
        }

        /// <summary>
        /// Picks the nearest entity the tapped ray passes through within max hit distance. Returns
        /// null when none qualifies or when a block is at least as close.
        /// </summary>
        public ILivingMapEntity FindEntityInteraction(Vector2 fingerPosition)
        {
            var ray = _playerController.ScreenPointToRay(fingerPosition);
            ILivingMapEntity hitEntity = null;
            var rayOrigin = ray.origin;
            var rayDir = ray.direction;
            var rayDistance = _playerController.InteractionLength;
            // Starting at the squared hit limit makes any entity farther than the limit lose the
            // comparison below.
            var minEntityDistance = _squareMaxHitDistance;
            // float.MaxValue stands for no block in range, so the final block check cannot hide an
            // entity.
            var squareDistanceToBlock = float.MaxValue;
            var blockIntersection =
                _rayBoxCollisionService.Intersection(ray,
                    _playerController.InteractionLength, false, false, BlockSet.RayMissBlocks);
            if (blockIntersection.Second.HasValue)
                squareDistanceToBlock = _playerController.ServerPosition.SquareDistanceTo(blockIntersection.Second.Value);

            // The search box covers the player's box stretched along the whole ray, plus a margin
            // of (2,1,2) in size.
            var aabb = _playerController.BoundingBox.Inflate(new Vector3(rayDir.x * rayDistance, rayDir.y * rayDistance, rayDir.z * rayDistance));
            aabb.Expand(new Vector3(2, 1, 2));

            var entityAabbEntities = GetEntitiesWithinAABB(aabb, GetEnemiesInBoundingBox);

            for (var index = 0; index < entityAabbEntities.Count; index++)
            {
                var entity = entityAabbEntities[index];
                //first check if ray is beginning inside the bounding box
                if (entity.BoundingBox.Contains(rayOrigin))
                {
                    hitEntity = entity as ILivingMapEntity;
                    // Distance 0 cannot be beaten by a ray-hit entity, since squared distances are
                    // never below 0. A later entity that also contains the origin still overrides
                    // this one.
                    minEntityDistance = 0;
                    continue;
                }
                var bb = entity.BoundingBox;
                // Only X and Z are widened by ExpandWidthBoundingBox. Expand keeps the centre, so
                // the original box centre passed below still matches bb.size.
                bb.Expand(new Vector3(entity.ExpandWidthBoundingBox, 0, entity.ExpandWidthBoundingBox));
                if (_rayBoxCollisionService.RayBoxIntersection(ray, entity.BoundingBox.center, bb.size) < float.MaxValue)
                {
                    // Candidates are ranked by squared distance from the player's server position
                    // to the entity centre, not by where the ray enters the box.
                    var entityDistance = _playerController.ServerPosition.SquareDistanceTo(entity.BoundingBox.center);
                    if (entityDistance <= _squareMaxHitDistance && entityDistance < minEntityDistance)
                    {
                        hitEntity = entity as ILivingMapEntity;
                        minEntityDistance = entityDistance;
                    }
                }
            }

            if (hitEntity != null && !_playerController.CanInteractWithEntity(hitEntity.BoundingBox))
                hitEntity = null;

            // Both sides are squared distances. Example: with max hit distance 4 (square 16), an
            // entity centred 3 away gives 9 and a block hit 2 away gives 4. Since 4 <= 9, the
            // block wins and null is returned.
            if (squareDistanceToBlock <= minEntityDistance)
                return null;
            return hitEntity;
        }

        /// <summary>
        /// Collects stuck, enabled arrows whose centre lies in the player's box, grown by half a
        /// unit per side horizontally and a quarter vertically. It keeps those within max hit
        /// distance that CanInteractWithEntity accepts with false as its second argument.
        /// </summary>
        public List<IArrowEntity> GetArrowEntities()
        {
            List<IArrowEntity> resultEntities = new List<IArrowEntity>();
            var aabb = _playerController.BoundingBox;
            aabb.Expand(new Vector3(1, 0.5f, 1));
            var entityAabbEntities = GetEntitiesWithinAABB(aabb, GetArrowsInBoundingBox);
            
            for (var index = 0; index < entityAabbEntities.Count; index++)
            {
                var entity = entityAabbEntities[index];
                if (entity is IArrowEntity)
                {
                    var arrow = entity as IArrowEntity;
                    var dstToPlayer = _playerController.ServerPosition.SquareDistanceTo(arrow.BoundingBox.center);
                    if (dstToPlayer <= _squareMaxHitDistance)
                    {
                        if (_playerController.CanInteractWithEntity(arrow.BoundingBox, false))
                        {
                            resultEntities.Add(arrow);
                        }
                    }
                }
            }
            return resultEntities;
        }
        
        public List<IMapEntity> GetDroppableItemEntitiesNearPlayer()
        {
            var aabb = _playerController.ServerPositionBoundingBox;
            // PickUpRadius is added to the size on every axis, so each face moves out by half of
            // it. The box follows the server position, and items come back with only the getter's
            // enabled and overlap tests applied.
            aabb.Expand(new Vector3(_toolsService.SetupProtocolSettings.PickUpRadius, _toolsService.SetupProtocolSettings.PickUpRadius, _toolsService.SetupProtocolSettings.PickUpRadius));
            var entityAabbEntities = GetEntitiesWithinAABB(aabb, GetDroppableItemsInBoundingBox);
            return entityAabbEntities;
        }

        /// <summary>
        /// Searches the player's box grown by the max hit distance. It keeps ILivingMapEntity
        /// results that are not dead, lie within the squared limit from the server position, and
        /// are accepted by CanInteractWithEntity.
        /// </summary>
        public List<ILivingMapEntity> GetEnemiesWithinAttackingZone()
        {
            List<ILivingMapEntity> resultEntities = new List<ILivingMapEntity>();
            var aabb = _playerController.BoundingBox;
            aabb.Expand(new Vector3(_maxHitDistance, _maxHitDistance, _maxHitDistance));
            var entityAabbEntities = GetEntitiesWithinAABB(aabb, GetEnemiesInBoundingBox);
            
            for (var index = 0; index < entityAabbEntities.Count; index++)
            {
                var entity = entityAabbEntities[index];
                if (entity is ILivingMapEntity)
                {
                    var enemy = entity as ILivingMapEntity;
                    if (enemy.Dead) continue;
                    var dstToPlayer = _playerController.ServerPosition.SquareDistanceTo(enemy.BoundingBox.center);
                    if (dstToPlayer <= _squareMaxHitDistance)
                    {
                        if (_playerController.CanInteractWithEntity(enemy.BoundingBox))
                        {
                            resultEntities.Add(enemy);
                        }
                    }
                }
            }
            return resultEntities;
        }

        /// <summary>
        /// Finds where a projectile's ray segment stops: at the block hit point when a block is met
        /// within distance, otherwise where it first enters an entity box or the player's box.
        /// shouldBeHidden is set true only in the second case. Returns null for an unknown
        /// projectile or when nothing is hit.
        /// </summary>
        public Vector3? ProjectileEntityCheckIntersection(long projectileEntityId, long shooterId, Ray ray, float distance,
            out bool shouldBeHidden)
        {
            shouldBeHidden = false;
            // The id must be in one of the pool's two dictionaries, and the view fetched through
            // GetMapEntity must be a projectile view, or there is nothing to test.
            if (!_entityPoolService.MapEntities.ContainsKey(projectileEntityId) &&
                !_entityPoolService.SplashEntities.ContainsKey(projectileEntityId))
                return null;

            var arrow = _entityPoolService.GetMapEntity(projectileEntityId) as IProjectileEntityView;
            if (arrow == null)
                return null;

            var intersection = _rayBoxCollisionService.Intersection(ray, distance, false, arrow.IsFloating, BlockSet.RayMissBlocks);
            // Entities are tested only when no block is hit; a block hit point is returned as is,
            // with shouldBeHidden left false.
            if (!intersection.Second.HasValue)
            {
                var rayDir = ray.direction;
                var aabb = arrow.MapEntity.BoundingBox.Inflate(new Vector3(rayDir.x * distance, rayDir.y * distance, rayDir.z * distance));
                aabb.Expand(new Vector3(2, 1, 2));

                var entityAabbEntities = GetEntitiesWithinAABB(aabb,
                    GetEnemiesInBoundingBox);

                var minEntityDistance = float.MaxValue;
                for (var index = 0; index < entityAabbEntities.Count; index++)
                {
                    var entity = entityAabbEntities[index];
                    // The shooter is skipped so a projectile does not stop on whoever fired it;
                    // the same rule is applied to the local player below.
                    if (entity.Id == shooterId)
                        continue;
                    var bb = entity.BoundingBox;
                    bb.Expand(new Vector3(entity.ExpandWidthBoundingBox, 0, entity.ExpandWidthBoundingBox));
                    // The result is a distance along the ray. float.MaxValue is treated as a miss,
                    // as in FindEntityInteraction, so a miss never lowers the minimum.
                    var entityDistance = _rayBoxCollisionService.RayBoxIntersection(ray, entity.BoundingBox.center,
                        bb.size);
                    if (entityDistance < minEntityDistance)
                        minEntityDistance = entityDistance;
                }

                if (_playerController.Id != shooterId)
                {
                    // check if hit player
                    var playerDistance = _rayBoxCollisionService.RayBoxIntersection(
                        ray, _playerController.BoundingBox.center, _playerController.BoundingBox.size);
                    if (playerDistance < minEntityDistance)
                        minEntityDistance = playerDistance;
                }
                
                // An entity entered beyond distance is ignored. Example: with distance 10 and a
                // box entered at 6.5, this returns ray.GetPoint(6.5) and marks the projectile for
                // hiding.
                if (minEntityDistance <= distance)
                {
                    shouldBeHidden = true;
                    return ray.GetPoint(minEntityDistance);
                }
            }

            // Here Second is either the block hit point or null, when neither a block nor an
            // entity was reached.
            return intersection.Second;
        }

        /// <summary>
        /// Hands the entity pool back to the caller for its own release and clears the field; the
        /// other references are kept.
        /// </summary>
        public IList<IReleasable> Release()
        {
            var result = new List<IReleasable>();
            result.Add(_entityPoolService);
            _entityPoolService = null;
            return result;
        }

        /// <summary>
        /// Recomputes the same values as the constructor, keeping the squared distance in step with
        /// the new limit.
        /// </summary>
        private void ToolsServiceOnProtocolSettingsInitialized()
        {
            _maxHitDistance = _toolsService.SetupProtocolSettings.MaxHitDistance;
            _squareMaxHitDistance = _maxHitDistance * _maxHitDistance;
            _playerController.MinTicksBetweenHits = _toolsService.SetupProtocolSettings.MinTicksBetweenHits;
        }

        /// <summary>
        /// Adds only enabled arrow views that are stuck and whose entity centre lies in the box;
        /// chunklets missing from the dictionary contribute nothing.
        /// </summary>
        private void GetArrowsInBoundingBox(Bounds entityAABB, Vector3i chunkletPosition, List<IMapEntity> boundingBoxesList)
        {
            if (!_entityPoolService.MapEntitiesInChunklets.ContainsKey(chunkletPosition))
                return;

            var entities = _entityPoolService.MapEntitiesInChunklets[chunkletPosition];
            for (var index = 0; index < entities.Count; index++)
            {
                var arrow = entities[index] as IArrowEntityView;
                if (arrow == null ||
                    !arrow.IsStuck ||
                    !arrow.Enabled)
                    continue;
                if (entityAABB.Contains(arrow.MapEntity.BoundingBox.center))
                {
                    boundingBoxesList.Add(arrow.MapEntity);
                }
            }
        }

        /// <summary>
        /// Tests the cell at the box centre and its neighbours in Vector3i.DirectionsAround on the
        /// layer below, the same layer and the layer above. The index equal to the array length
        /// stands for the centre cell itself. An interactive block is added when its selection box,
        /// built from the block's metadata, overlaps the box.
        /// </summary>
        private void GetBlocksInBoundingBox(Bounds entityAABB, List<Vector3i> positionsList)
        {
            for (int y = -1; y <= 1; y++)
            {
                for (int i = 0; i <= Vector3i.DirectionsAround.Length; i++)
                {
                    var originPos = Vector3i.Unity2MapPosition(entityAABB.center) + Vector3i.Up * y;

                    var checkPos = (i < Vector3i.DirectionsAround.Length) ? originPos + Vector3i.DirectionsAround[i] : originPos;
                    var midBlock = _map.GetBlock(checkPos);
                    if (midBlock != null &&
                        midBlock.IsInteractive)
                    {
                        var metadata = _map.GetBlockData(checkPos).Metadata;
                        Bounds blockAabb = midBlock.GetSelectedBoundingBox(checkPos, metadata);

                        if (Extensions.Overlaps(entityAABB, blockAabb))
                            positionsList.Add(checkPos);
                    }
                }
            }
        }
        
        /// <summary>
        /// Pads the box by 2 on every axis and converts it into a chunklet range. For each present
        /// chunk and each chunklet layer, it calls GetBlocksInBoundingBox with the same box and
        /// list.
        /// </summary>
        public List<Vector3i> GetBlocksWithinAABB(Bounds entityAABB)
        {
            List<Vector3i> arrayList = new List<Vector3i>();
            int xMin = MathU.FloorToInt(entityAABB.min.x - 2.0f);
            int xMax = MathU.FloorToInt(entityAABB.max.x + 2.0f);
            int zMin = MathU.FloorToInt(entityAABB.min.z - 2.0f);
            int zMax = MathU.FloorToInt(entityAABB.max.z + 2.0f);
            int yMin = MathU.FloorToInt(entityAABB.min.y - 2.0f);
            int yMax = MathU.FloorToInt(entityAABB.max.y + 2.0f);

            var min = Chunklet.ToChunkletPosition(xMin, yMin, zMin);
            var max = Chunklet.ToChunkletPosition(xMax, yMax, zMax);
            for (int i = min.X; i <= max.X; i++)
            {
                for (int j = min.Z; j <= max.Z; j++)
                {
                    var chunkPos = new Vector2i(i, j);
                    if (_map.IsChunkPresent(chunkPos))
                    {
                        for (int y = min.Y; y <= max.Y; y++)
                        {
                            GetBlocksInBoundingBox(entityAABB, arrayList);
                        }
                    }
                }
            }
            return arrayList;
        }

        /// <summary>
        /// Droppable items match when their server-position box overlaps the query box, not by
        /// centre containment as enemies and arrows do.
        /// </summary>
        private void GetDroppableItemsInBoundingBox(Bounds entityAABB, Vector3i chunkletPosition, List<IMapEntity> boundingBoxesList)
        {
            if (_entityPoolService.DroppableItemsInChunklets.ContainsKey(chunkletPosition))
            {
                var droppableItems = _entityPoolService.DroppableItemsInChunklets[chunkletPosition];
                for (var index = 0; index < droppableItems.Count; index++)
                {
                    var itemView = droppableItems[index];
                    if (!itemView.Enabled || !itemView.DroppableItem.ServerPositionBoundingBox.Overlaps(entityAABB)) continue;
                    boundingBoxesList.Add(itemView.DroppableItem);
                }
            }
        }

        /// <summary>
        /// Gathers from two sources: enabled, live enemy views whose enemy centre is inside the
        /// box, then enabled, live mob views from the general map entity list under the same centre
        /// test.
        /// </summary>
        private void GetEnemiesInBoundingBox(Bounds entityAABB, Vector3i chunkletPosition, List<IMapEntity> boundingBoxesList)
        {
            if(_entityPoolService.EnemiesInChunklets.ContainsKey(chunkletPosition))
            {
                var enemies = _entityPoolService.EnemiesInChunklets[chunkletPosition];
                for (var index = 0; index < enemies.Count; index++)
                {
                    var enemyView = enemies[index];
                    if (!enemyView.Enabled || enemyView.Dead) continue;
                    if (entityAABB.Contains(enemyView.Enemy.BoundingBox.center))
                    {
                        boundingBoxesList.Add(enemyView.Enemy);
                    }
                }
            }

            if (_entityPoolService.MapEntitiesInChunklets.ContainsKey(chunkletPosition))
            {
                var mobEntities = _entityPoolService.MapEntitiesInChunklets[chunkletPosition];
                for (var index = 0; index < mobEntities.Count; index++)
                {
                    var mobEntityView = mobEntities[index] as IMobEntityView;
                    if (mobEntityView != null && mobEntityView.Enabled && !mobEntityView.Mob.Dead)
                    {
                        if (entityAABB.Contains(mobEntityView.Mob.BoundingBox.center))
                        {
                            boundingBoxesList.Add(mobEntityView.MapEntity);
                            continue;
                        }
                    }

                    // Enabled trader views are added without any position test, so every trader in
                    // a scanned chunklet is returned. The continue above stops a mob view that was
                    // already added from being added again here.
                    if (mobEntities[index] is ITraderEntityView && mobEntities[index].Enabled)
                    {
                        boundingBoxesList.Add(mobEntities[index].MapEntity);
                    }
                }
            }
        }

        /// <summary>
        /// Pads the box by 2 on every axis before converting it to chunklet coordinates, which also
        /// visits the chunklets bordering the box. Chunks that are not present are skipped, and
        /// every getter call appends to one shared list, so results come in chunklet scan order.
        /// </summary>
        private List<IMapEntity> GetEntitiesWithinAABB(Bounds entityAABB, Action<Bounds, Vector3i, List<IMapEntity>> entitiesGetter)
        {
            List<IMapEntity> arrayList = new List<IMapEntity>();
            int xMin = MathU.FloorToInt(entityAABB.min.x - 2.0f);
            int xMax = MathU.FloorToInt(entityAABB.max.x + 2.0f);
            int zMin = MathU.FloorToInt(entityAABB.min.z - 2.0f);
            int zMax = MathU.FloorToInt(entityAABB.max.z + 2.0f);
            int yMin = MathU.FloorToInt(entityAABB.min.y - ExpandBoundingBoxBy);
            int yMax = MathU.FloorToInt(entityAABB.max.y + ExpandBoundingBoxBy);
            var min = Chunklet.ToChunkletPosition(xMin, yMin, zMin);
            var max = Chunklet.ToChunkletPosition(xMax, yMax, zMax);
            for (int i = min.X; i <= max.X; i++)
            {
                for (int j = min.Z; j <= max.Z; j++)
                {
                    var chunkPos = new Vector2i(i, j);
                    if (_map.IsChunkPresent(chunkPos))
                    {
                        for (int y = min.Y; y <= max.Y; y++)
                        {
                            var chunkletPos = new Vector3i(chunkPos.X, y, chunkPos.Z);
                            entitiesGetter(entityAABB, chunkletPos, arrayList);
                        }
                    }
                }
            }
            return arrayList;
        }
    }
}
