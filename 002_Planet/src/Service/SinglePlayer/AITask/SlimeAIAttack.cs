/*
 * Drives a slime's attack as a hop cycle. JumpDelay counts down each UpdateTask: on ground or in
 * water above 3 the slime stands still, at exactly 3 it turns toward the target and sets its hop
 * speed, and at 0 or below it jumps. A hit lands a fixed number of ticks after a jump, but only if
 * the aim step found the target touching and visible.
 */
using Planet.Model.Singleplayer.Entity;
using Planet.Tools.Extensions;
using UnityEngine;

namespace Planet.Service.Singleplayer.AITask
{
    public class SlimeAIAttack : EntityAIHop, ISlimeAIAttack
    {
        /// <summary>
        /// Ticks after a jump before the hit lands; also the lowest value of the random delay
        /// between jumps.
        /// </summary>
        private const int HitTick = 10;
        private int _attackTick;
        private bool _isAttack;

        public SlimeAIAttack()
        {
            MutexBits = 3;
        }

        public override bool ShouldExecute()
        {
            return Mob.AttackTarget != null && Mob.AttackTarget.IsAlive;
        }

        public override void UpdateTask()
        {
            if ((Mob.IsGrounded || Mob.IsInWater) && JumpDelay > 3)
                Mob.MoveHelper.Speed = 0;
            else if (JumpDelay == 3)
            {
                var vector3 = Mob.AttackTarget.Position - Mob.Position;
                vector3.y = 0;
                var yAngle = Quaternion.LookRotation(vector3.normalized).eulerAngles.y;
                Mob.MoveHelper.SetRotation(yAngle);

                var speed = Mob.Speed / 20 * 14;
                // Speed 20 gives 14 above; a distance of 7 then yields a move speed of 20 * min(1,
                // 7/14) = 10, so short gaps shorten the hop.
                var dist = Mathf.Clamp(vector3.magnitude - Mob.AttackTarget.Width, 0.1f, 100);

                var mobBox = Mob.BoundingBox;
                mobBox.Expand(new Vector3(1, 0.25f, 1));

                if (mobBox.Overlaps(Mob.AttackTarget.BoundingBox))
                {
                    if (Mob.EntitySenses.CanSee(Mob.AttackTarget))
                    {
                        _isAttack = true;
                        Mob.MoveHelper.Speed = 0;
                    }
                }
                else
                    Mob.MoveHelper.Speed = Mob.Speed * Mathf.Min(1, dist / speed);
            }

            // The post-decrement compares the old value, so the jump fires on the tick JumpDelay
            // was 0 or less; integer Random.Range excludes 30, giving 10 to 29.
            if ((Mob.IsGrounded || Mob.IsInWater) && JumpDelay-- <= 0)
            {
                _attackTick = 0;
                JumpDelay = Random.Range(HitTick, 30);
                Mob.Jump();
            }
            else if (_attackTick++ == HitTick && _isAttack)
            {
                _isAttack = false;
                Mob.AttackEntityAsMob(Mob.AttackTarget);
            }
        }
    }
}
