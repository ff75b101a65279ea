/*
 * Keeps a mob afloat in water or lava by requesting a jump on about 80 percent of updates.
 * MutexBits 5 sets the first and third bits.
 */
using Planet.Model.Singleplayer.Entity;
using UnityEngine;

namespace Planet.Service.Singleplayer.AITask
{
    public class EntityAISlimeFloat : EntityAIBase, IEntityAISlimeFloat
    {
        public EntityAISlimeFloat()
        {
            MutexBits = 5;
        }

        public override bool ShouldExecute()
        {
            return Mob.IsInLava || Mob.IsInWater;
        }

        public override void UpdateTask()
        {
            if (Random.value < 0.8f)
                Mob.JumpHelper.SetJumping();
        }
    }
}
