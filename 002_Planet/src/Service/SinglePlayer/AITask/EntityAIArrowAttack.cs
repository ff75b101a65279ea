/*
 * Ranged attack task that leaves timing and range to EntityAIRangeAttack and supplies only the
 * attack itself, handing it to the mob's ranged attack.
 */
using Planet.Model.Singleplayer.Entity;
using Planet.Model.Singleplayer.Entity.Mobs;

namespace Planet.Service.Singleplayer.AITask
{
    public class EntityAIArrowAttack : EntityAIRangeAttack, IEntityAIArrowAttack
    {
        #region Fields

        private IRangedAttackMob _rangedAttackMob;

        #endregion

        #region Public Methods and Operators

        public IEntityAIBase Initialize(IRangedAttackMob mob, int minRangedAttackTime, float attackDistance)
        {
            // Uses the minimum as the maximum as well, giving a fixed interval between shots.
            return Initialize(mob, minRangedAttackTime, minRangedAttackTime, attackDistance);
        }

        public new IEntityAIBase Initialize(IRangedAttackMob mob, int minRangedAttackTime, int maxRangedAttackTime,
            float attackDistance)
        {
            _rangedAttackMob = mob;
            // The mob must also be an IMob, otherwise this cast throws.
            return base.Initialize((IMob) mob, minRangedAttackTime, maxRangedAttackTime, attackDistance);
        }

        #endregion

        #region Methods

        protected override void Attack()
        {
            _rangedAttackMob.AttackEntityWithRangedAttack(AttackTarget);
        }

        #endregion
    }
}
