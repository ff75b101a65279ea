/*
 * Night vision as a lasting effect: the subclass supplies only the effect type and leaves
 * application, ticking and ending to EatLastingEffect.
 */
using Planet.Service.Tools;
using protocol;

namespace Planet.Model.Singleplayer.StatusEffects
{
    public class NightVisionStatusEffect : EatLastingEffect
    {
        protected override pStatusEffectType EffectType => pStatusEffectType.NIGHT_VISION;
        
        public NightVisionStatusEffect(IToolsService toolsService, IStatusEffectService statusEffectService)
            : base(toolsService, statusEffectService)
        {
        }
    }
}
