/*
 * Speed as a lasting effect that multiplies the entity's speed modifier by a factor above 1 and
 * divides it back out when the effect ends.
 */
using Planet.Service.Tools;
using protocol;

namespace Planet.Model.Singleplayer.StatusEffects
{
    public class SwiftnessStatusEffect : EatLastingEffect
    {
        /// <summary>
        /// The factor is 1 + 0.2 × (level + 1), so level 0 gives 1.2 and level 1 gives 1.4.
        /// </summary>
        public float Coefficient => 1 + (Data.HasValue ? 0.2f * (Data.Value.Level + 1) : 0);

        public float PreviousCoefficient => 1 + (Data.HasValue ? 0.2f * (PreviousLevel + 1) : 0);

        protected override pStatusEffectType EffectType => pStatusEffectType.MOVEMENT_SPEED;
        
        public SwiftnessStatusEffect(IToolsService toolsService, IStatusEffectService statusEffectService)
            : base(toolsService, statusEffectService)
        {
        }

        /// <summary>
        /// A change from level 0 to 1 divides by 1.2 and then multiplies by 1.4. The first
        /// application (PreviousLevel -1) only multiplies, and the same level again does nothing.
        /// </summary>
        protected override void ApplyEffect()
        {
            if (PreviousLevel != -1 && PreviousLevel != Data.Value.Level)
            {
                LivingEntity.SpeedModifier.Divide(PreviousCoefficient);
                LivingEntity.SpeedModifier.Multiple(Coefficient);
            }
            else if (PreviousLevel == -1)
            {
                LivingEntity.SpeedModifier.Multiple(Coefficient);
            }
            
            PreviousLevel = Data.Value.Level;
        }

        protected override void FinishEffect()
        {
            LivingEntity.SpeedModifier.Divide(Coefficient);

            base.FinishEffect();
        }
    }
}
