/*
 * Lets a mob swim. Initialize allows its path navigation to route through liquid, and while the
 * mob is in water or lava each update has an 80 percent chance of a jump.
 */
using Planet.Model.Singleplayer.Entity;
using UnityEngine;

namespace Planet.Service.Singleplayer.AITask
{
    public class EntityAISwimming : EntityAIBase, IEntityAISwimming
    {
        public EntityAISwimming()
        {
            MutexBits = 4;
        }

        public override IEntityAIBase Initialize(IMob mob)
        {
            base.Initialize(mob);
            Mob.PathNavigate.CanSwim = true;
            return this;
        }

        /// <summary>
        /// Left empty, so the base ResetTask is never run for this task.
        /// </summary>
        public override void ResetTask()
        {
        }

        public override bool ShouldExecute()
        {
            return Mob.IsInWater || Mob.IsInLava;
        }

        public override void UpdateTask()
        {
            if (Random.Range(0f, 1f) < 0.8f)
                Mob.JumpHelper.SetJumping();
        }
    }
}
