/*
 * Base for targeting tasks. It stores a reach distance and an optional sight requirement, decides
 * whether to keep going, and gives subclasses IsSuitableTarget to filter candidates. ResetTask
 * clears the mob's AttackTarget, so stopping the task drops its target.
 */
using Planet.Model.Singleplayer.Entity;

namespace Planet.Service.Singleplayer.AITask
{
    public abstract class EntityAITarget : EntityAIBase, IEntityAITarget
    {
        private int _checkSightCounter;
        protected bool ShouldCheckSight;
        protected float TargetDistance;
        protected float TargetDistanceSqr;

        /// <summary>
        /// Stops once CanInteractWithTarget returns true for TargetDistanceSqr. With sight checks
        /// on, 61 calls in a row without sight end the task, because the counter then passes 60.
        /// </summary>
        public override bool ContinueExecuting()
        {
            if (Mob.CanInteractWithTarget(TargetDistanceSqr))
            {
                return false;
            }
            if (!ShouldCheckSight)
            {
                return true;
            }
            if (Mob.CanSeeTarget())
            {
                _checkSightCounter = 0;
            }
            else
            {
                if (++_checkSightCounter > 60)
                {
                    return false;
                }
            }
            return true;
        }

        public override void ResetTask()
        {
            base.ResetTask();
            ((ILivingEntity) Mob).AttackTarget = null;
        }

        public override void StartExecuting()
        {
            _checkSightCounter = 0;
        }

        public virtual IEntityAIBase Initialize(IMob mob, float targetDistance, bool shouldCheckSight)
        {
            _checkSightCounter = 0;
            TargetDistance = targetDistance;
            // Squared once so range tests can skip the square root: a distance of 16 becomes 256.
            TargetDistanceSqr = TargetDistance * TargetDistance;
            ShouldCheckSight = shouldCheckSight;
            return base.Initialize(mob);
        }

        protected bool IsSuitableTarget(ILivingEntity entity, bool includeInvisibles)
        {
            if (entity == null || entity == Mob || !entity.IsAlive)
            {
                return false;
            }
            if (!Mob.CanAttackEntity(entity))
            {
                return false;
            }
            if (!((ILivingEntity) Mob).IsWithinHomeDistance(entity.Position3I.X, entity.Position3I.Y, entity.Position3I.Z))
            {
                return false;
            }
            // CanSee without forceFullCheck consults only the mob's own CanSeeTarget, so there is
            // no ray test and no cache.
            if (ShouldCheckSight && !Mob.EntitySenses.CanSee(entity))
            {
                return false;
            }
            return true;
        }
    }
}
