/*
 * Keeps a tamed mob sitting while its owner's squared distance is above 144 (12 units) or while
 * SetSit has raised the flag, as the ocelot sit task does. StartExecuting plays the sitting
 * animation, and ResetTask clears IsStaying and the animation.
 */
using Planet.Model.Singleplayer.Entity;
using protocol;

namespace Planet.Service.Singleplayer.AITask
{
    public class EntityAISit : EntityAIBase, IEntityAISit
    {
        private bool _isSit;
        private ITameableEntity _tameableEntity;

        public EntityAISit()
        {
            MutexBits = 5;
        }

        public override IEntityAIBase Initialize(IMob mob)
        {
            _tameableEntity = (ITameableEntity) mob;
            return base.Initialize(mob);
        }

        public override void ResetTask()
        {
            base.ResetTask();
            _tameableEntity.IsStaying = false;

            _tameableEntity.SetAnimation(pMobAnimation.NO_ANIMATION);
        }

        public override bool ShouldExecute()
        {
            // An untamed mob, or one in water or lava, does not sit even when the flag is set.
            if (!_tameableEntity.Tame.IsTamed || _tameableEntity.IsInWater || _tameableEntity.IsInLava) return false;
            return _tameableEntity.Tame.MobOwner.GetDistanceSqrToEntity(_tameableEntity) > 144 || _isSit;
        }

        public override void StartExecuting()
        {
            base.StartExecuting();
            _tameableEntity.SetAnimation(pMobAnimation.SITTING);
        }

        public void SetSit(bool isSit)
        {
            _isSit = isSit;
        }
    }
}
