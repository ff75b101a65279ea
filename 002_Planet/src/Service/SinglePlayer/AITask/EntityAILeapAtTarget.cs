/*
 * Makes a mob jump at its attack target. When the mob is grounded and the target is 2 to 4 blocks
 * away (squared distance 4 to 16), one check in five starts a leap. StartExecuting sets vertical
 * motion to the configured leap motion and adds horizontal motion toward the target. The task runs
 * until the mob lands.
 */
using Planet.Model.Singleplayer.Entity;
using UnityEngine;

namespace Planet.Service.Singleplayer.AITask
{
    public class EntityAILeapAtTarget :
        // Container
        EntityAIBase, IEntityAILeapAtTarget
    {
        private float _leapMotion;
        private ISingleplayerEntity _leapTarget;

        public EntityAILeapAtTarget()
        {
            MutexBits = 5;
        }

        public override bool ContinueExecuting()
        {
            return !Mob.IsGrounded;
        }

        public override bool ShouldExecute()
        {
            _leapTarget = Mob.AttackTarget;
            if (_leapTarget == null) return false;


            float distance = Mob.GetDistanceSqrToEntity(_leapTarget);
            return distance >= 4f && distance <= 16f && Mob.IsGrounded && Random.Range(0, 5) == 0;
        }

        public override void StartExecuting()
        {
            float x = _leapTarget.Position.x - Mob.Position.x;
            float z = _leapTarget.Position.z - Mob.Position.z;
            float sqrt = MathU.Sqrt(x * x + z * z);
            // Adds the horizontal unit direction times 0.4, plus another fifth of the current
            // motion. For example, a target 3 blocks along x with zero motion gives an x motion of
            // 0.4.
            Mob.Motion = new Vector3(Mob.Motion.x + x / sqrt * 0.5f * 0.8f + Mob.Motion.x * 0.2f,
                _leapMotion,
                Mob.Motion.z + z / sqrt * 0.5f * 0.8f + Mob.Motion.z * 0.2f);
        }

        public IEntityAIBase Initialize(IMob mob, float leapMotion)
        {
            _leapMotion = leapMotion;
            return base.Initialize(mob);
        }
    }
}
