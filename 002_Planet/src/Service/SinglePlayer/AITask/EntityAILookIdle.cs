/*
 * Plays an idle animation. About 2% of checks start the task, which picks IDLE1 or IDLE2 at random
 * and sets _idleTime to 20. Each update counts down by one, and the task continues until the count
 * drops below zero, which takes 21 updates. ResetTask then clears the animation.
 */
using protocol;
using Planet.Tools;
using UnityEngine;

namespace Planet.Service.Singleplayer.AITask
{
    public class EntityAILookIdle :
        // Container
        EntityAIBase, IEntityAILookIdle
    {
        private int _idleTime;

        public EntityAILookIdle()
        {
            MutexBits = 3;
        }

        public override bool ContinueExecuting()
        {
            return _idleTime >= 0;
        }

        public override void ResetTask()
        {
            base.ResetTask();
            Mob.SetAnimation(pMobAnimation.NO_ANIMATION);
        }

        public override bool ShouldExecute()
        {
            return Random.Range(0f, 1f) < 0.02f;
        }

        public override void StartExecuting()
        {
            SLogger.Log(SLogger.LogComponents.Mobs, () => $"Start idle ai task: {Mob.EntityType}");
            Mob.SetAnimation(Random.Range(0, 2) == 0
                ? pMobAnimation.IDLE1
                : pMobAnimation.IDLE2);
            _idleTime = 20;
        }

        public override void UpdateTask()
        {
            _idleTime--;
        }
    }
}
