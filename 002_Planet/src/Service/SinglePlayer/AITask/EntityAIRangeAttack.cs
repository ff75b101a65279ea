/*
 * Base class for mobs that attack from range; subclasses supply Attack and the timing values.
 * While the target is out of range, UpdateTask paths toward it with a speed bonus. Once the target
 * is in range and has been seen for 20 updates in a row, the mob stops and schedules a shot scaled
 * by distance. It then faces the target, plays the aiming animation near the end of the countdown,
 * and calls Attack at zero if the target is still visible.
 */
using Planet.Model.Singleplayer.Entity;
using protocol;
using UnityEngine;

namespace Planet.Service.Singleplayer.AITask
{
    public abstract class EntityAIRangeAttack : EntityAIBase
    {
        /// <summary>
        /// Counts consecutive updates in which the target was visible; any update without sight
        /// resets it to 0.
        /// </summary>
        private int _clearPathTicks;
        /// <summary>
        /// True while the chase branch's speed bonus is applied, so Plus and Minus each happen
        /// once.
        /// </summary>
        private bool _isModify;
        private float _sqrAttackDistance;
        private int _startAimingTick;
        protected float AttackDistance;
        protected ILivingEntity AttackTarget;
        protected int MaxRangedAttackTime;

        protected int MinRangedAttackTime;
        protected int RangedAttackTime;

        protected int StartAimingTick = 35;

        protected abstract void Attack();

        public override bool ContinueExecuting()
        {
            return ShouldExecute() || !Mob.PathNavigate.NoPath();
        }

        public virtual IEntityAIBase Initialize(IMob mob, int minRangedAttackTime, float attackDistance)
        {
            return Initialize(mob, minRangedAttackTime, minRangedAttackTime, attackDistance);
        }
        
        public virtual IEntityAIBase Initialize(IMob mob, int minRangedAttackTime, int maxRangedAttackTime, float attackDistance)
        {
            // -1 means no shot is scheduled. The countdown in UpdateTask reschedules once it falls
            // to -25.
            RangedAttackTime = -1;
            _clearPathTicks = 0;
            MinRangedAttackTime = minRangedAttackTime;
            MaxRangedAttackTime = maxRangedAttackTime;
            AttackDistance = attackDistance;
            _sqrAttackDistance = attackDistance * attackDistance;
            // 3 sets both of the two lowest bits.
            MutexBits = 3;
            
            return base.Initialize(mob);
        }

        public override void ResetTask()
        {
            base.ResetTask();
            if (_isModify) Mob.SpeedModifier.Minus(1);
            Mob.SetAnimation(pMobAnimation.NO_ANIMATION);
            _isModify = false;
            AttackTarget = null;
            _clearPathTicks = 0;
            RangedAttackTime = -1;
        }

        public override bool ShouldExecute()
        {
            AttackTarget = Mob.AttackTarget;
            return AttackTarget != null && AttackTarget.IsAlive;
        }

        public override void UpdateTask()
        {
            if (AttackTarget == null) return;

            float distanceSqr = Mob.GetDistanceSqr(AttackTarget.Position.x, AttackTarget.BoundingBox.min.y, AttackTarget.Position.z);
            bool canSee = Mob.EntitySenses.CanSee(AttackTarget, true);

            if (canSee) _clearPathTicks++;
            else _clearPathTicks = 0;

            if (distanceSqr <= _sqrAttackDistance) 
            {
                // The bonus is only still on here if the mob reached range by chasing. A mob that
                // starts in range skips this branch and waits 24 updates, while RangedAttackTime
                // falls from -1 to -25, before its first shot is scheduled.
                if (_clearPathTicks >= 20 && _isModify)
                {
                    _isModify = false;
                    Mob.SpeedModifier.Minus(1);
                    Mob.PathNavigate.ClearPathEntity();
                    RangedAttackTime = GetAttackTime();
                }

                Vector3 direction = AttackTarget.Position - Mob.Position;
                Quaternion rotate = Quaternion.LookRotation(direction.normalized);
                Mob.MoveHelper.SetRotation(rotate.eulerAngles.y);

                // GetAimingTime returns 0 until GetAttackTime has run, so no aiming happens before
                // the first schedule.
                if (canSee && Mob.Animation != pMobAnimation.AIMING && RangedAttackTime > 0 && RangedAttackTime <= GetAimingTime())
                {
                    Mob.SetAnimation(pMobAnimation.AIMING);
                }

                if (--RangedAttackTime == 0)
                {
                    if (distanceSqr > _sqrAttackDistance || !canSee) return;
                    
                    Mob.SetAnimation(pMobAnimation.NO_ANIMATION);
                    Attack();
                }
                else if (RangedAttackTime <= -25)
                {
                    RangedAttackTime = GetAttackTime();
                }
            }
            else
            {
                if (!_isModify)
                {
                    _isModify = true;
                    Mob.SpeedModifier.Plus(1);
                }

                if (Mob.PathNavigate.TryMoveToEntityLiving(AttackTarget, Mob.Speed) &&
                    Mob.Animation != pMobAnimation.NO_ANIMATION)
                    Mob.SetAnimation(pMobAnimation.NO_ANIMATION);
            }
        }

        protected virtual int GetAimingTime()
        {
            return _startAimingTick;    
        }
        
        protected virtual int GetAttackTime()
        {
            // Within this class it is only called from the in-range branch, so rangeMlt lies
            // between 0 and 1 and the result between the min and max times. For example, distance
            // 5, AttackDistance 10 and times 20 and 60 give rangeMlt 0.5. That yields an attack
            // time of 40, with aiming starting at tick 17 (35 * 0.5).
            float rangeMlt = MathU.Sqrt(Mob.GetDistanceSqr(
                                AttackTarget.Position.x,
                                AttackTarget.BoundingBox.min.y,
                                AttackTarget.Position.z)) /
                            AttackDistance;

            _startAimingTick = (int) (StartAimingTick * rangeMlt);
            
            return MathU.FloorToInt(rangeMlt * (MaxRangedAttackTime - MinRangedAttackTime) + MinRangedAttackTime);
        }
    }
}
