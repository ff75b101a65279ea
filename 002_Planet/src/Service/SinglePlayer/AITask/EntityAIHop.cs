/*
 * Makes a mob move in hops. While the mob is grounded or in water, it stands still as a countdown
 * runs, and it gets its speed back when the count equals StartJumpTick. At zero it jumps with a
 * small push along its yaw and draws a new delay of 10 to 29 ticks. ShouldExecute always returns
 * true, so the task runs whenever mutex bit 0x02 is free.
 */
using Planet.Model.Singleplayer.Entity;
using Planet.Model.Singleplayer.Entity.Mobs;
using UnityEngine;

namespace Planet.Service.Singleplayer.AITask
{
    public class EntityAIHop :
        // Container
        EntityAIBase, IEntityAIHop
    {
        protected const int StartJumpTick = 3;
        protected const int TicksInAir = 14;

        protected int JumpDelay;

        public EntityAIHop()
        {
            MutexBits = 0x02;
        }

        public override bool ShouldExecute()
        {
            return true;
        }

        public override void UpdateTask()
        {
            if (Mob.IsInWater || Mob.IsGrounded)
            {
                if (JumpDelay > StartJumpTick)
                {
                    Mob.MoveHelper.Speed = 0f;
                }
            }

            if (JumpDelay == StartJumpTick)
            {
                Mob.MoveHelper.Speed = Mob.Speed;
            }

            if (Mob.IsInWater || Mob.IsGrounded)
            {
                // Post-decrement means the test sees the value before the decrement: with
                // JumpDelay 0 the jump fires and a new delay is drawn.
                if (JumpDelay-- <= 0)
                {
                    JumpDelay = Random.Range(10, 30);
                    Mob.AddVelocity(Quaternion.Euler(0, Mob.Rotation.y, 0) * Vector3.forward * 0.05f);
                    Mob.Jump();
                }
            }
        }

        public IEntityAIBase Initialize(ISlime slime)
        {
            return base.Initialize(slime);
        }
    }
}
