/*
 * Lasting effect that raises jump height by 0.75 per level step while active and removes the boost
 * when it finishes.
 */
using Planet.Service.Tools;
using UnityEngine;

namespace Planet.Model.Singleplayer.StatusEffects
{
	public class LeapingStatusEffect : EatLastingEffect
	{
		protected override protocol.pStatusEffectType EffectType => protocol.pStatusEffectType.JUMP_BOOST;

		public float Coefficient
		{
			get
			{
				if (Data == null)
				{
					return 0;
				}
				// Level 0 gives 0.75 and level 2 gives 2.25; with no Data both coefficients are 0.
				return 0.75f * (Data.Value.Level + 1f);
			}
		}

		public float PreviousCoefficient
		{
			get
			{
				if (Data == null)
				{
					return 0;
				}
				return 0.75f * (PreviousLevel + 1);
			}
		}

		public LeapingStatusEffect(IToolsService toolsService, IStatusEffectService statusEffectService) : base(toolsService, statusEffectService)
		{
		}

		protected override void ApplyEffect()
		{
			// A level change removes the old boost and then adds the new one, e.g. level 0 to 1
			// subtracts 0.75 and adds 1.5; reapplying the same level changes nothing.
			if (PreviousLevel != -1 && PreviousLevel != Data.Value.Level)
			{
				LivingEntity.JumpHeightModifier.Minus(PreviousCoefficient);
				LivingEntity.JumpHeightModifier.Plus(Coefficient);
			}
			else if (PreviousLevel == -1)
			{
				LivingEntity.JumpHeightModifier.Plus(Coefficient);
			}

			PreviousLevel = Data.Value.Level;
		}

		protected override void FinishEffect()
		{
			// Runs before base.FinishEffect clears Data, because Coefficient reads 0 once Data is
			// null.
			LivingEntity.JumpHeightModifier.Minus(Coefficient);
			base.FinishEffect();
		}
	}
}
