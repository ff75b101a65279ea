/*
 * Permanent effect that adds 3 attack points when enabled and removes the same 3 when disabled, so
 * paired toggles cancel out.
 */
using protocol;

namespace Planet.Model.Singleplayer.StatusEffects
{
	public class InfinityStrengthStatusEffect : InfinityStatusEffect
	{
		protected override pStatusEffectType EffectType => pStatusEffectType.STRENGTH;

		protected override void OnDisable()
		{
			LivingEntity.AttackPoints.Minus(3);
		}

		protected override void OnEnable()
		{
			LivingEntity.AttackPoints.Plus(3);
		}
	}
}
