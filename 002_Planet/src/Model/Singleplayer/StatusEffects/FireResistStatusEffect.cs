/*
 * Lasting effect whose only action is setting the entity's IsBurning to false whenever ApplyEffect
 * runs: on start, on an equal or stronger reapplication and on restore.
 */
using Planet.Service.Tools;

namespace Planet.Model.Singleplayer.StatusEffects
{
	public class FireResistStatusEffect : EatLastingEffect
	{
		protected override protocol.pStatusEffectType EffectType => protocol.pStatusEffectType.FIRE_RESISTANCE;

		public FireResistStatusEffect(IToolsService toolsService, IStatusEffectService statusEffectService) : base(toolsService, statusEffectService)
		{
		}

		protected override void ApplyEffect()
		{
			LivingEntity.IsBurning = false;
		}
	}
}
