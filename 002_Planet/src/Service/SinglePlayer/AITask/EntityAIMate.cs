/*
 * Breeding for ageable animals. While the animal is in love, ShouldExecute picks the closest
 * nearby entity it can mate with. Each update paths toward that mate and counts _spawnBabyDelay.
 * At 60 ticks, if the mate is within 3 blocks, a child is created at the mob's position with
 * GrowingAge 24000 and added to physics, and both parents start their breeding cooldown. ResetTask
 * clears the mate and the counter.
 */
using Planet.Model.Singleplayer.Entity;
using Planet.Service.Collision;
using Planet.Service.Singleplayer.Physics;

namespace Planet.Service.Singleplayer.AITask
{
    public class EntityAIMate :
        // Container
        EntityAIBase, IEntityAIMate
    {
        // Dependencies
        private readonly IEntityPhysicsService _entityPhysicsService;
        private readonly ISingleplayerCollisionEntityService _collisionEntityService;

        // Data
        private IAgeableEntity _animal;
        /// <summary>
        /// Ticks spent with the current mate; ContinueExecuting ends the task once this reaches 60.
        /// </summary>
        private int _spawnBabyDelay;
        private IAgeableEntity _targetMate;

        public EntityAIMate(IEntityPhysicsService entityPhysicsService,
            ISingleplayerCollisionEntityService collisionEntityService)
        {
            _entityPhysicsService = entityPhysicsService;
            _collisionEntityService = collisionEntityService;
        }

        public override bool ContinueExecuting()
        {
            return _targetMate != null &&
                   _targetMate.IsAlive &&
                   _targetMate.Breeding.IsInLove &&
                   _spawnBabyDelay < 60;
        }

        public override void ResetTask()
        {
            base.ResetTask();
            _targetMate = null;
            _spawnBabyDelay = 0;
        }

        public override bool ShouldExecute()
        {
            if (!_animal.Breeding.IsInLove) return false;

            _targetMate = GetNearbyMate();
            return _targetMate != null;
        }

        public override void UpdateTask()
        {
            if (_targetMate == null) return;
            Mob.PathNavigate.TryMoveToEntityLiving(_targetMate, Mob.Speed);
            _spawnBabyDelay++;
            // The counter reaches 60 only once before ContinueExecuting fails, so there is a
            // single attempt. A squared distance under 9 means the mate is closer than 3 blocks;
            // otherwise the task ends without a child.
            if (_spawnBabyDelay >= 60 && Mob.GetDistanceSqrToEntity(_targetMate) < 9.0f) SpawnBaby();
        }

        public IEntityAIBase Initialize(IAgeableEntity animal)
        {
            _animal = animal;
            return base.Initialize(animal);
        }

        private AgeableEntity GetNearbyMate()
        {
            var bounds = _animal.BoundingBox;
            bounds.Expand(8f);

            var nearbyMates = _collisionEntityService.GetEntitiesWithinAABB(typeof(AgeableEntity),
                bounds,
                _entityPhysicsService.EntityChunkList);

            var nearestDistance = float.MaxValue;
            AgeableEntity ageableEntity = null;
            for (var i = 0; i < nearbyMates.Count; i++)
            {
                // Keeps only AgeableEntity instances that CanMateWith accepts, and tracks the
                // closest by squared distance; if none qualify, the result is null.
                if (!(nearbyMates[i] is AgeableEntity nearestMate)) continue;
                if (!_animal.Breeding.CanMateWith(nearestMate)) continue;
                if (!(_animal.GetDistanceSqrToEntity(nearestMate) < nearestDistance)) continue;
                ageableEntity = nearestMate;

                nearestDistance = _animal.GetDistanceSqrToEntity(nearestMate);
            }

            return ageableEntity;
        }

        private void SpawnBaby()
        {
            IAgeableEntity childEntity = _animal.CreateChild(_targetMate);
            // When CreateChild gives null, nothing is spawned and neither parent's cooldown
            // starts.
            if (childEntity == null) return;
            childEntity.SetPositionAndBounds(Mob.Position);
            childEntity.Initialize(MapEntityIdGenerator.NextId, Mob.Position,
                Mob.Rotation.y, Mob.SingleplayerEntityType, true);

            childEntity.Age.GrowingAge = 24000;
            _animal.Breeding.StartCooldown();
            _targetMate.Breeding.StartCooldown();

            // Set child ownership
            var childTameable = childEntity as ITameableEntity;
            // Only a child that is ITameableEntity is tamed, with this animal as the parent; other
            // children skip this step.
            childTameable?.SetTame((ITameableEntity) _animal);


            _entityPhysicsService.AddEntity(childEntity);
        }
    }
}
