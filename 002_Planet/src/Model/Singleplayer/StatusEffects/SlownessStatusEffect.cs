/*
 * Slowness as a lasting effect that multiplies the entity's speed modifier by a factor below 1 and
 * divides it back out when the effect ends.
 */
using Planet.Service.Tools;
using protocol;

namespace Planet.Model.Singleplayer.StatusEffects
{
    public class SlownessStatusEffect : EatLastingEffect
    {
        /// <summary>
        /// The factor is 1 - 0.2 × (level + 1), so level 0 gives 0.8 and level 3 gives 0.2.
        /// </summary>
        public float Coefficient => 1 - (Data.HasValue ? 0.2f * (Data.Value.Level + 1) : 0);

        public float PreviousCoefficient => 1 - (Data.HasValue ? 0.2f * (PreviousLevel + 1) : 0);

        protected override pStatusEffectType EffectType => pStatusEffectType.SLOWNESS;
        
        public SlownessStatusEffect(IToolsService toolsService, IStatusEffectService statusEffectService)
            : base(toolsService, statusEffectService)
        {
        }

        /// <summary>
        /// A PreviousLevel of -1 means the effect is not yet applied, so the code multiplies once.
        /// On a level change it divides out the old factor and multiplies by the new one. The same
        /// level again does nothing.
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
