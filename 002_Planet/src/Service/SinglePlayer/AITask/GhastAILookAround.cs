/*
 * Keeps a ghast facing its attack target and plays an attack or aiming animation while the task
 * runs. It always wants to run, and with mutex bit 2 it competes with tasks such as WatchClosest.
 */
using Planet.Model.Singleplayer.Entity;
using Planet.Tools;
using protocol;
using UnityEngine;

namespace Planet.Service.Singleplayer.AITask
{
    public class GhastAILookAround : EntityAIBase, IGhastAILookAround
    {
        private const float SqrDistance = 4096.0f; // 64 * 64

        private float _headYRotationVelocity;

        public GhastAILookAround()
        {
            MutexBits = 2;
        }

        public override void ResetTask()
        {
            base.ResetTask();
            Mob.SetAnimation(pMobAnimation.NO_ANIMATION);
        }

        public override bool ShouldExecute()
        {
            return true;
        }

        public override void StartExecuting()
        {
            // Integer Range(0, 2) yields 0 or 1, so each start picks the two animations with equal
            // odds. ResetTask returns the mob to no animation.
            Mob.SetAnimation(Random.Range(0, 2) == 0 ? pMobAnimation.ATTACK : pMobAnimation.AIMING);
        }

        public override void UpdateTask()
        {
            // The ghast turns only toward a target closer than 64 units (4096 squared); otherwise
            // it keeps its heading.
            if (((ILivingEntity) Mob).AttackTarget == null ||
                !(((ISingleplayerEntity) ((ILivingEntity) Mob).AttackTarget).GetDistanceSqrToEntity(Mob) <
                  SqrDistance)) return;

            ILivingEntity attackTarget = ((ILivingEntity) Mob).AttackTarget;
            Quaternion lookRotation = Quaternion.LookRotation(attackTarget.Position - Mob.Position);
            var euler = lookRotation.eulerAngles;
            euler = new Vector3(euler.x, Planet.Tools.Tools.ClampAngle(euler.y, 180f), Planet.Tools.Tools.ClampAngle(euler.z, 85f));

            var headRotation = Mob.Rotation.y;
            // Uses the same smoothing as WatchClosest but a yaw clamp of 180 instead of 70. The
            // velocity field carries between updates.
            headRotation = Mathf.SmoothDampAngle(headRotation, euler.y, ref _headYRotationVelocity, 0.1f,
                250f);
            Mob.Rotation = new Vector3(0f, headRotation, 0f);
        }
    }
}
