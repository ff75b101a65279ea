/*
 * Nausea as a lasting effect: it adds only its effect type and takes all timing and ending from
 * EatLastingEffect.
 */
using Planet.Service.Tools;
using protocol;

namespace Planet.Model.Singleplayer.StatusEffects
{
    public class NauseaStatusEffect : EatLastingEffect
    {
        protected override pStatusEffectType EffectType => pStatusEffectType.NAUSEA;

        public NauseaStatusEffect(IToolsService toolsService, IStatusEffectService statusEffectService)
            : base(toolsService, statusEffectService)
        {
        }
    }
}
