/*
 * Weakness as a lasting effect that takes attack points away while active and gives them back when
 * it ends.
 */
using Planet.Service.Tools;
using protocol;
using UnityEngine;

namespace Planet.Model.Singleplayer.StatusEffects
{
    public class WeaknessStatusEffect : EatLastingEffect
    {
        /// <summary>
        /// The penalty is 4 × (level + 1) clamped to 0..20, so level 0 takes 4, level 4 takes 20
        /// and level 5 also takes only 20.
        /// </summary>
        public int Coefficient => Mathf.Clamp((Data.HasValue ? 4 * (Data.Value.Level + 1) : 0), 0, 20);

        public int PreviousCoefficient => Mathf.Clamp((Data.HasValue ? 4 * (PreviousLevel + 1) : 0), 0, 20);

        protected override pStatusEffectType EffectType => pStatusEffectType.WEAKNESS;
        
        public WeaknessStatusEffect(IToolsService toolsService, IStatusEffectService statusEffectService)
            : base(toolsService, statusEffectService)
        {
        }

        /// <summary>
        /// Mirror of strength: the first application subtracts, a level change gives back the old
        /// amount and subtracts the new one, and the same level does nothing.
        /// </summary>
        protected override void ApplyEffect()
        {
            if (PreviousLevel != -1 && PreviousLevel != Data.Value.Level)
            {
                LivingEntity.AttackPoints.Plus(PreviousCoefficient);
                LivingEntity.AttackPoints.Minus(Coefficient);
            }
            else if (PreviousLevel == -1)
            {
                LivingEntity.AttackPoints.Minus(Coefficient);
            }
            
            PreviousLevel = Data.Value.Level;
        }

        protected override void FinishEffect()
        {
            LivingEntity.AttackPoints.Plus(Coefficient);

            base.FinishEffect();
        }
    }
}
