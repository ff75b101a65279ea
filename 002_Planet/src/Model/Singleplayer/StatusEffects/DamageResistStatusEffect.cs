/*
 * Lasting effect that lowers an entity's DamageModifier by 0.2 per level step while active and
 * adds that amount back when it finishes.
 */
using Planet.Service.Tools;
using UnityEngine;

namespace Planet.Model.Singleplayer.StatusEffects
{
	public class DamageResistStatusEffect : EatLastingEffect
	{
		protected override protocol.pStatusEffectType EffectType => protocol.pStatusEffectType.DAMAGE_RESISTANCE;

		/// <summary>
		/// Clamped to the 0 to 1 range: level 0 gives 0.2, and level 4 or more gives 1.
		/// </summary>
		public float Coefficient => Mathf.Clamp01(0.2f * (Data.Value.Level + 1));
		public float PreviousCoefficient => Mathf.Clamp01(0.2f * (PreviousLevel + 1));
		
		public DamageResistStatusEffect(IToolsService toolsService, IStatusEffectService statusEffectService) : base(toolsService, statusEffectService)
		{
		}

		protected override void ApplyEffect()
		{
			// On a level change the old coefficient is restored before the new one is subtracted,
			// e.g. going from level 0 to 1 adds 0.2 and then subtracts 0.4; reapplying the same
			// level changes nothing.
			if (PreviousLevel != -1 && PreviousLevel != Data.Value.Level)
			{
				LivingEntity.DamageModifier.Plus(PreviousCoefficient);
				LivingEntity.DamageModifier.Minus(Coefficient);
			}
			else if (PreviousLevel == -1)
			{
				LivingEntity.DamageModifier.Minus(Coefficient);
			}

			PreviousLevel = Data.Value.Level;
		}

		protected override void FinishEffect()
		{
			LivingEntity.DamageModifier.Plus(Coefficient);
			base.FinishEffect();
		}
	}
}
