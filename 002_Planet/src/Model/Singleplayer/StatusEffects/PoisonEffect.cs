/*
 * Poison as a lasting effect that may deal 1 poison damage on each tick before the base tick
 * handling runs.
 */
using Planet.Model.Singleplayer.Entity;
using Planet.Service.Tools;
using protocol;

namespace Planet.Model.Singleplayer.StatusEffects
{
    public class PoisonEffect : EatLastingEffect
    {
        private const int TicksBetweenApplyEffect = 25;

        protected override pStatusEffectType EffectType => pStatusEffectType.POISON;

        public PoisonEffect(IToolsService toolsService, IStatusEffectService statusEffectService)
            : base(toolsService, statusEffectService)
        {
        }

        protected override void TimeControllerOnTick()
        {
            // The interval comes from integer division: level 0 gives 25 ticks and level 1 gives
            // 12.
            var ticks = TicksBetweenApplyEffect / (Data.Value.Level + 1);

            // Damage lands only when the elapsed ticks are a multiple of the interval and health
            // is above 1, so this effect stops at 1 health.
            if ((Data.Value.DurationPerTicks - Data.Value.TicksLeft) % ticks == 0
                && LivingEntity.Health > 1)
            {
                LivingEntity.DamageEntity(1, pDamageType.POISONED, null);
            }

            base.TimeControllerOnTick();
        }
    }
}
