/*
 * Flee task. ShouldExecute picks the watched entity: the player when the watched type is
 * ISingleplayerPlayer, otherwise the nearest entity of that type found by the physics service. If
 * that entity is within _distance, it picks a random spot away from it and builds a path there.
 * StartExecuting raises the speed modifier by 1 and follows that path, and the task runs while the
 * path lasts. ResetTask lowers the modifier by 1 again and drops the path and the threat.
 */
using System;
using Planet.Model.Singleplayer.Entity;
using Planet.Model.Singleplayer.Entity.Player;
using Planet.Service.Path;
using Planet.Service.Singleplayer.Physics;
using Planet.Tools;
using UnityEngine;
using Vector3 = UnityEngine.Vector3;

namespace Planet.Service.Singleplayer.AITask
{
    public class EntityAIAvoidEntity : EntityAIBase, IEntityAIAvoidEntity
    {
        #region Fields

        private readonly IEntityPhysicsService _entityPhysicsService;
        private readonly ISingleplayerPlayer _player;
        private readonly IRandomPositionGenerator _randomPositionGenerator;
        private ILivingEntity _closestEntity;
        private float _distance;
        private IPathEntity _pathEntity;
        private Type _watchedClassType;

        #endregion

        #region Constructors and Destructors

        public EntityAIAvoidEntity(IEntityPhysicsService entityPhysicsService,
            IRandomPositionGenerator randomPositionGenerator,
            ISingleplayerPlayerHolder singleplayerPlayerHolder)
        {
            _entityPhysicsService = entityPhysicsService;
            _randomPositionGenerator = randomPositionGenerator;
            _player = singleplayerPlayerHolder.Player;
        }

        #endregion

        #region Public Methods and Operators

        public IEntityAIAvoidEntity Initialize(IMob mob, Type classType, float distance)
        {
            Initialize(mob);
            _watchedClassType = classType;
            _distance = distance;
            // MutexBits is set here, after the base Initialize call, rather than in the
            // constructor.
            MutexBits = 1;
            return this;
        }

        public override bool ContinueExecuting()
        {
            return !Mob.PathNavigate.NoPath();
        }

        public override void ResetTask()
        {
            Mob.SpeedModifier.Minus(1.0F);
            base.ResetTask();
            _pathEntity = null;
            _closestEntity = null;
        }

        public override bool ShouldExecute()
        {
            var flag = false;
            var bounds = Mob.BoundingBox;
            // Unity's Expand grows the size, so each horizontal side moves out by _distance and
            // the top and bottom each by 3.
            bounds.Expand(new Vector3(_distance, 3, _distance) * 2f);
            _closestEntity = _watchedClassType == typeof(ISingleplayerPlayer)
                ? _player
                : _entityPhysicsService.FindNearestEntityWithinAABB(_watchedClassType, bounds, Mob) as ILivingEntity;
            if (_closestEntity != null)
            {
                // Squared comparison: with _distance 8, a threat 10 units away gives 100 > 64 and
                // the task does not start.
                if (_closestEntity.Position.SquareDistanceTo(Mob.Position) > _distance*_distance)
                {
                    return false;
                }
                var bestPosition = _randomPositionGenerator.FindRandomTargetBlockAwayFrom(Mob, 9, 4,
                    _closestEntity.Position, true);
                if (bestPosition != null)
                {
                    // Rejects a spot that is nearer the threat than the mob already is.
                    if (_closestEntity.Position.SquareDistanceTo(bestPosition.Value) <
                        _closestEntity.Position.SquareDistanceTo(Mob.Position))
                    {
                        return false;
                    }
                    // X and Z are floored while Y is truncated by the cast; the two differ only
                    // for negative Y.
                    _pathEntity = Mob.PathNavigate.GetPathToXYZ(UnityEngine.Mathf.FloorToInt(bestPosition.Value.x),
                        (int) bestPosition.Value.y,
                        UnityEngine.Mathf.FloorToInt(bestPosition.Value.z), true);
                    flag = true;
                }
            }
            return flag;
        }

        public override void StartExecuting()
        {
            // Paired with the Minus in ResetTask so the modifier returns to its earlier value.
            Mob.SpeedModifier.Plus(1.0F);
            Mob.PathNavigate.SetPath(_pathEntity, Mob.Speed);
        }

        #endregion
    }
}
