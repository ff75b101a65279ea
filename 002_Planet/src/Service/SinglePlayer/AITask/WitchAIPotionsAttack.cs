/*
 * Ranged witch attack that throws a splash potion chosen from the target's active status effects.
 * Initialize stores the witch and forwards one attack time as both minimum and maximum to the
 * range-attack base, which then calls Attack, GetAimingTime and GetAttackTime. StartExecuting
 * switches the witch to its attack animation before the base begins.
 */
using Planet.Model.Singleplayer.Entity;
using Planet.Model.Singleplayer.Entity.Mobs;
using Planet.Model.Singleplayer.StatusEffects;
using Planet.Tools.Extensions;
using protocol;
using UnityEngine;

namespace Planet.Service.Singleplayer.AITask
{
    public class WitchAIPotionsAttack : EntityAIRangeAttack, IWitchAIPotionsAttack
    {
        private IWitch _witch;

        public WitchAIPotionsAttack()
        {
            StartAimingTick = 10;
        }

        public override void StartExecuting()
        {
            _witch.SetAnimation(pMobAnimation.ATTACK);
            base.StartExecuting();
        }

        public IEntityAIBase Initialize(IWitch mob, int minRangedAttackTime, float attackDistance)
        {
            _witch = mob;
            // The same value goes in as minimum and maximum ranged attack time.
            return Initialize(mob, minRangedAttackTime, minRangedAttackTime, attackDistance);
        }

        protected override void Attack()
        {
            if (AttackTarget == null) 
                return;

            // Checks run in order: no slowness gives 8202, slowness without poison gives 8196,
            // both active keeps 8204 or, when the roll is 76 to 99 (24 of 100 values), gives 8200.
            var potionType = 8204;
            var statusSlowness = AttackTarget.StatusEffectsFactory.GetProcessor<SlownessStatusEffect>(pStatusEffectType.SLOWNESS.FastToString());
            if (!statusSlowness.IsActive)
                potionType = 8202;
            else
            {
                var poison = AttackTarget.StatusEffectsFactory.GetProcessor<PoisonEffect>(pStatusEffectType.POISON.FastToString());
                if (!poison.IsActive)
                    potionType = 8196;
                else if (Random.Range(0, 100) > 75)
                    potionType = 8200;
            }

            _witch.AttackEntityWithSplashPotion(AttackTarget, potionType);
        }

        protected override int GetAimingTime()
        {
            return StartAimingTick;
        }

        protected override int GetAttackTime()
        {
            // The expression reduces to MaxRangedAttackTime, floored; max 40 and min 20 give 40.
            return (int) Mathf.Floor(MaxRangedAttackTime - MinRangedAttackTime + MinRangedAttackTime);
        }
    }
}
