/*
 * Turns an idle mob that has no attack target and is on the ground or in water or lava. One time
 * in five it faces a random whole angle from 0 to 359; otherwise it takes the move helper's
 * NextRotation.
 */
using Planet.Model.Singleplayer.Entity;
using UnityEngine;

namespace Planet.Service.Singleplayer.AITask
{
    public class EntityAIRandomFace : EntityAIBase, IEntityAIRandomFace
    {
        public EntityAIRandomFace()
        {
            MutexBits = 1;
        }

        public override bool ShouldExecute()
        {
            return Mob.AttackTarget == null && (Mob.IsGrounded || Mob.IsInWater || Mob.IsInLava);
        }

        public override void StartExecuting()
        {
            Mob.MoveHelper.SetRotation(Random.Range(0, 5) == 0 ? Random.Range(0, 360) : Mob.MoveHelper.NextRotation);
        }
    }
}
