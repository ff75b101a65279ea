/*
 * Drives a blaze-type mob against its attack target in three distance bands: melee inside 2 units,
 * a timed fireball volley between 2 and 16 units, and plain pursuit beyond that. The countdown
 * _ticks spaces out both melee hits and volley steps. _burningTicks counts the steps of one volley
 * and switches the mob's fire state. ShouldExecute requires a living target, StartExecuting
 * restarts the volley and ResetTask puts the fire out.
 */
using Planet.Model.Singleplayer.Entity.Mobs;
using UnityEngine;

namespace Planet.Service.Singleplayer.AITask
{
    public class BlazeAIFireballAttack : EntityAIBase, IBlazeAIFireballAttack
    {
        #region Fields

        private IBlaze _blaze;
        /// <summary>
        /// Step within the current volley; 0 means idle and 1 means charging.
        /// </summary>
        private int _burningTicks;
        /// <summary>
        /// Countdown lowered once per UpdateTask; an action runs when it reaches zero or below.
        /// </summary>
        private int _ticks;

        #endregion

        #region Constructors and Destructors

        public BlazeAIFireballAttack()
        {
            MutexBits = 3;
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Hides the base Initialize so the blaze is kept for fire switching and for the
        /// ranged-attack cast.
        /// </summary>
        public new IEntityAIBase Initialize(IBlaze blaze)
        {
            _blaze = blaze;
            return base.Initialize(blaze);
        }

        public override void ResetTask()
        {
            _blaze.SetOnFire(false);
        }

        public override bool ShouldExecute()
        {
            var attackTarget = Mob.AttackTarget;
            return attackTarget != null && attackTarget.IsAlive;
        }

        public override void StartExecuting()
        {
            _burningTicks = 0;
        }

        public override void UpdateTask()
        {
            _ticks--;
            var attackTarget = Mob.AttackTarget;
            var distanceSqr = attackTarget.GetDistanceSqrToEntity(_blaze);
            // Distances are squared: 4 is 2 units and 256 is 16 units.
            if (distanceSqr < 4.0F)
            {
                if (_ticks <= 0)
                {
                    _ticks = 20;
                    Mob.AttackEntityAsMob(attackTarget);
                }
                Mob.PathNavigate.TryMoveToEntityLiving(attackTarget, Mob.Speed);
            }
            else if (distanceSqr < 256.0F)
            {
                if (_ticks <= 0)
                {
                    // Volley trace: step 1 waits 60 updates with fire on and no shot. Steps 2 to 4
                    // each shoot, 6 updates apart. Step 5 shoots, resets to 0, puts the fire out
                    // and rests 100 updates, so each cycle fires four fireballs.
                    ++_burningTicks;
                    if (_burningTicks == 1)
                    {
                        _ticks = 60;
                        _blaze.SetOnFire(true);
                    }
                    else if (_burningTicks <= 4)
                    {
                        _ticks = 6;
                    }
                    else
                    {
                        _ticks = 100;
                        _burningTicks = 0;
                        _blaze.SetOnFire(false);
                    }
                    if (_burningTicks != 1)
                    {
                        ((IRangedAttackMob) _blaze).AttackEntityWithRangedAttack(attackTarget);
                    }
                }

                // Only the yaw of the direction to the target is used to turn the mob toward it.
                var target = (attackTarget.Position - Mob.Position).normalized;
                var q = Quaternion.LookRotation(target);
                Mob.MoveHelper.SetRotation(q.eulerAngles.y);
            }
            else
            {
                Mob.PathNavigate.ClearPathEntity();
                Mob.PathNavigate.TryMoveToEntityLiving(attackTarget, Mob.Speed);
            }
        }

        #endregion
    }
}
