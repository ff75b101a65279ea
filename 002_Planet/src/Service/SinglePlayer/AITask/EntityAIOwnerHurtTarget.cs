/*
 * Makes a tamed mob join its owner's fight. ShouldExecute picks up the owner's current
 * AttackTarget when it passes IsSuitableTarget and the mob's own ShouldAttackEntity.
 * StartExecuting then copies it into the mob's AttackTarget before the base target logic starts.
 */
using Planet.Model.Singleplayer.Entity;

namespace Planet.Service.Singleplayer.AITask
{
    public class EntityAIOwnerHurtTarget : EntityAITarget, IEntityAIOwnerHurtTarget
    {
        private ITameableEntity _tameableEntity;
        private ILivingEntity _target;

        public override bool ShouldExecute()
        {
            if (!_tameableEntity.Tame.IsTamed) return false;

            // The entity the owner last attacked is cached here for StartExecuting, which assigns
            // it without checking it again.
            _target = _tameableEntity.Tame.MobOwner.AttackTarget;
            return _target != null && IsSuitableTarget(_target, false) && _tameableEntity.ShouldAttackEntity(_target);
        }

        public override void StartExecuting()
        {
            Mob.AttackTarget = _target;
            base.StartExecuting();
        }

        public override IEntityAIBase Initialize(IMob mob, float targetDistance, bool shouldCheckSight)
        {
            base.Initialize(mob, targetDistance, shouldCheckSight);
            _tameableEntity = (ITameableEntity) mob;
            // Uses the same MutexBits value, 1, as the owner-hurt-by task.
            MutexBits = 1;
            return this;
        }
    }
}
