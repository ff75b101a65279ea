/*
 * Permanent invisibility effect with no stat change; only its type identifies it.
 */
using protocol;

namespace Planet.Model.Singleplayer.StatusEffects
{
	public class InfinityInvisibilityStatusEffect : InfinityStatusEffect
	{
		protected override pStatusEffectType EffectType => pStatusEffectType.INVISIBILITY;
	}
}
