/*
 * Once the ghast has no path, picks a random point up to 16 units away on each axis and issues one
 * move there.
 */
using Planet.Model.Singleplayer.Entity;
using UnityEngine;

namespace Planet.Service.Singleplayer.AITask
{
    public class GhastAIRandomFly : EntityAIBase, IGhastAIRandomFly
    {
        public GhastAIRandomFly()
        {
            MutexBits = 1;
        }

        public override bool ContinueExecuting()
        {
            // Always false, so the scheduler resets the task on its next call, and the task
            // restarts once NoPath is true again.
            return false;
        }

        public override bool ShouldExecute()
        {
            return Mob.PathNavigate.NoPath();
        }

        public override void StartExecuting()
        {
            Vector3 randomClosePoint = new Vector3(Random.value*2f - 1f, Random.value*2f - 1f, Random.value*2f - 1f)*16f +
                                       Mob.Position;
            Mob.PathNavigate.TryMoveToXYZ(randomClosePoint.x, randomClosePoint.y, randomClosePoint.z,
                ((ILivingEntity) Mob).Speed, false, true);
        }
    }
}
