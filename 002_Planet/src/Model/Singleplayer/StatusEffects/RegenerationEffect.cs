/*
 * Regeneration as a lasting effect that adds 1 health at a level-dependent tick interval, then
 * lets the base tick handling run.
 */
using Planet.Service.Tools;
using protocol;

namespace Planet.Model.Singleplayer.StatusEffects
{
    public class RegenerationEffect : EatLastingEffect
    {
        private const int TicksBetweenApplyEffect = 50;

        protected override pStatusEffectType EffectType => pStatusEffectType.REGENERATION;

        public RegenerationEffect(IToolsService toolsService, IStatusEffectService statusEffectService)
            : base(toolsService, statusEffectService)
        {
        }

        protected override void TimeControllerOnTick()
        {
            var ticks = TicksBetweenApplyEffect / (Data.Value.Level + 1);

            // By integer division, level 0 heals every 50 elapsed ticks and level 2 every 16. No
            // cap on health is applied here.
            if ((Data.Value.DurationPerTicks - Data.Value.TicksLeft) % ticks == 0)
            {
                ++LivingEntity.Health;
            }

            base.TimeControllerOnTick();
        }
    }
}
