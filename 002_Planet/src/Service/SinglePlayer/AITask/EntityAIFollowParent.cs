/*
 * Baby animal following task: a child looks for the nearest adult ageable entity within its
 * bounding box expanded by (8, 4, 8) and repeatedly paths toward it. The chosen parent is kept
 * until ResetTask clears it, so each new run searches again.
 */
using Planet.Model.Entity;
using Planet.Model.Map;
using Planet.Service.Collision;
using Planet.Service.Singleplayer.Physics;
using Planet.Model.Singleplayer.Entity;

using System.Collections.Generic;

namespace Planet.Service.Singleplayer.AITask
{
    public class EntityAIFollowParent : EntityAIBase, IEntityAIFollowParent
    {
        readonly IEntityPhysicsService _entityPhysicsService;
        readonly ISingleplayerCollisionEntityService _collisionEntityService;

        IAgeableEntity _childAnimal;
        IAgeableEntity _parentAnimal;
        int _repeatCountTick;

        public EntityAIFollowParent(IEntityPhysicsService entityPhysicsService, ISingleplayerCollisionEntityService collisionEntityService)
            : base()
        {
            _entityPhysicsService = entityPhysicsService;
            _collisionEntityService = collisionEntityService;
        }

        public override bool ContinueExecuting()
        {
            if (_parentAnimal == null || !_parentAnimal.IsAlive || !Mob.IsChild)
            {
                return false;
            }
            else
            {
                var distanceSqr = this._childAnimal.GetDistanceSqrToEntity(_parentAnimal);
                // Continues only from 3 to 16 blocks away (squared 9 to 256), so it stops once
                // close enough or too far.
                return distanceSqr >= 9.0f && distanceSqr <= 256f;
            }
        }

        public override void ResetTask()
        {
            base.ResetTask();
            _parentAnimal = null;
        }

        public override bool ShouldExecute()
        {
            if (!_childAnimal.Age.IsChild)
            {
                return false;
            }
            else
            {
                var bBox = _childAnimal.BoundingBox;
                bBox.Expand(new UnityEngine.Vector3(8f, 4f, 8f));
                List<IEntity> entitiesWithinAABB = _collisionEntityService.GetEntitiesWithinAABB(typeof(AgeableEntity), bBox, _entityPhysicsService.EntityChunkList);
                IAgeableEntity ageableEntiy = null;
                float minDistSqr = float.MaxValue;
                for (int i = 0; i < entitiesWithinAABB.Count; ++i)
                {
                    var animalEntity = (AgeableEntity)entitiesWithinAABB[i];
                    // Other children are skipped, so only adults can become the parent.
                    if (animalEntity.IsChild)
                    {
                        continue;
                    }
                    var distSqr = this._childAnimal.GetDistanceSqrToEntity(animalEntity);
                    // Using <= lets a later entity at the same distance replace an earlier one.
                    if (distSqr <= minDistSqr)
                    {
                        minDistSqr = distSqr;
                        ageableEntiy = animalEntity;
                    }
                }

                // An adult closer than 3 blocks (squared 9) is not followed, and no farther adult
                // is tried instead, since the nearest was kept.
                if (ageableEntiy == null || minDistSqr < 9.0f)
                {
                    return false;
                }
                else
                {
                    _parentAnimal = ageableEntiy;
                    return true;
                }
            }
        }

        public override void StartExecuting()
        {
            base.StartExecuting();
            _repeatCountTick = 0;
        }

        public override void UpdateTask()
        {
            // Pre-decrement from 0 gives -1, so the first update paths at once; afterwards it
            // counts 9 down to 0, re-pathing every 10 updates.
            if (--_repeatCountTick <= 00 && _parentAnimal != null)
            {
                _repeatCountTick = 10;
                _childAnimal.PathNavigate.TryMoveToEntityLiving(_parentAnimal, Mob.Speed);
            }
        }

        public IEntityAIFollowParent Initialize(IAgeableEntity animalEntity)
        {
            // The base call stores Mob, which ContinueExecuting reads through IsChild; this is
            // returned typed as IEntityAIFollowParent.
            base.Initialize(animalEntity);
            _childAnimal = animalEntity;
            return this;
        }
    }
}
