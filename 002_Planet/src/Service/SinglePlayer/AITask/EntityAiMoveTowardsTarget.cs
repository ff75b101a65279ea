/*
 * Moves a mob toward its attack target while that target is within maxTargetDistance.
 * ShouldExecute takes Mob.AttackTarget, rejects it when it is too far, and asks the random
 * position generator for a point toward the target's position, using arguments 16 and 7.
 * StartExecuting paths to that point at the configured speed. The task continues while a path
 * exists, the target is alive and the target stays in range.
 */
using Planet.Model.Singleplayer.Entity;
using Planet.Tools;
using UnityEngine;

namespace Planet.Service.Singleplayer.AITask
{
    public class EntityAiMoveTowardsTarget :
        // Container
        EntityAIBase, IEntityAIMoveTowardsTarget
    {
        // Dependencies
        private readonly IRandomPositionGenerator _randomPositionGenerator;

        // Entry data
        private float maxTargetDistance;
        private float movePosX;
        private float movePosY;
        private float movePosZ;
        private float speed;
        /// <summary>
        /// Set by ShouldExecute from Mob.AttackTarget and cleared by ResetTask; ContinueExecuting
        /// reads it without a null check, so it relies on a prior successful ShouldExecute.
        /// </summary>
        private ILivingEntity targetEntity;

        public EntityAiMoveTowardsTarget(IRandomPositionGenerator randomPositionGenerator)
        {
            _randomPositionGenerator = randomPositionGenerator;
        }

        public override bool ContinueExecuting()
        {
            // Distances are compared squared; a maximum of 16 allows squared distances under 256.
            return !Mob.PathNavigate.NoPath() && targetEntity.IsAlive && targetEntity.GetDistanceSqr(Mob.Position.x,
                Mob.Position.y,
                Mob.Position.z) < maxTargetDistance * maxTargetDistance;
        }

        public override void ResetTask()
        {
            targetEntity = null;
        }

        public override bool ShouldExecute()
        {
            targetEntity = Mob.AttackTarget;
            if (targetEntity == null) return false;
            // Squared distance to the target is compared against the squared maximum.
            if (targetEntity.GetDistanceSqr(Mob.Position.x, Mob.Position.y, Mob.Position.z) >
                maxTargetDistance * maxTargetDistance) return false;

            Vector3? vec3 =
                _randomPositionGenerator.FindRandomTargetBlockTowards(Mob, 16, 7, targetEntity.Position, true);

            if (!vec3.HasValue) return false;
            // HasValue was checked above, so these read the point that was found.
            movePosX = vec3.GetValueOrDefault().x;
            movePosY = vec3.GetValueOrDefault().y;
            movePosZ = vec3.GetValueOrDefault().z;
            return true;
        }

        public override void StartExecuting()
        {
            Mob.PathNavigate.TryMoveToXYZ(movePosX, movePosY, movePosZ, speed, false, false);
        }

        public IEntityAIBase Initialize(IMob mob, float speedIn, float targetMaxDistance)
        {
            speed = speedIn;
            maxTargetDistance = targetMaxDistance;
            MutexBits = 1;
            return base.Initialize(mob);
        }
    }
}
