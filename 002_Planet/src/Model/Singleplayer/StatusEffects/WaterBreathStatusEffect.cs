/*
 * Water breathing as a lasting effect that turns on the entity's drown immunity when applied and
 * turns it off before the base ending runs.
 */
using Planet.Service.Tools;
using protocol;

namespace Planet.Model.Singleplayer.StatusEffects
{
    public class WaterBreathStatusEffect : EatLastingEffect
    {
        protected override pStatusEffectType EffectType => pStatusEffectType.WATER_BREATHING;

        public WaterBreathStatusEffect(IToolsService toolsService, IStatusEffectService statusEffectService)
            : base(toolsService, statusEffectService)
        {
        }

        /// <summary>
        /// Sets the flag on every call, so repeated applications have no added effect.
        /// </summary>
        protected override void ApplyEffect()
        {
            LivingEntity.Breath.SetDrownImmunity(true);
        }

        protected override void FinishEffect()
        {
            LivingEntity.Breath.SetDrownImmunity(false);
            
            base.FinishEffect();
        }
    }
}
