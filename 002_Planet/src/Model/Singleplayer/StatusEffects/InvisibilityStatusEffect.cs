/*
 * Timed invisibility with no stat change of its own; the base class handles applying, ticking
 * down, saving and reporting it.
 */
using LibNbt.Tags;
using Planet.Model.Singleplayer.Entity;
using Planet.Service.Tools;

namespace Planet.Model.Singleplayer.StatusEffects
{
	public class InvisibilityStatusEffect : EatLastingEffect
	{
		protected override protocol.pStatusEffectType EffectType => protocol.pStatusEffectType.INVISIBILITY;

		public InvisibilityStatusEffect(IToolsService toolsService, IStatusEffectService statusEffectService) : base(toolsService, statusEffectService)
		{
		}
	}
}
