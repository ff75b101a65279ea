/*
 * Lasting effect that sets a survival player's Absorption from the effect level and resets it to 0
 * when the effect ends.
 */
using Planet.Model.Singleplayer.Entity;
using Planet.Model.Singleplayer.Entity.Player;
using Planet.Service.Tools;
using UnityEngine;

namespace Planet.Model.Singleplayer.StatusEffects
{
	public class AbsorptionStatusEffect : EatLastingEffect
	{
		protected override protocol.pStatusEffectType EffectType => protocol.pStatusEffectType.ABSORPTION;

		private ISurvivalSingleplayerPlayer _singleplayerPlayer;

		public AbsorptionStatusEffect(IToolsService toolsService, IStatusEffectService statusEffectService) : base(toolsService, statusEffectService)
		{
		}

		/// <summary>
		/// Overrides the base without calling it: restored Data only turns IsTick on, and
		/// ApplyEffect is not run here. A non-survival entity leaves the player field null.
		/// </summary>
		public override void Initialize(ILivingEntity entity)
		{
			_singleplayerPlayer = entity as ISurvivalSingleplayerPlayer;
			LivingEntity = entity;
			if (Data != null)
			{
				IsTick = true;
			}
		}

		protected override void ApplyEffect()
		{
			// Four points per level step, capped at 16: level 0 gives 4, level 2 gives 12, and
			// level 3 or above gives 16.
			_singleplayerPlayer.Absorption = Mathf.Clamp(4 * (Data.Value.Level + 1), 0, 16);
		}

		protected override void FinishEffect()
		{
			_singleplayerPlayer.Absorption = 0;
			base.FinishEffect();
		}
	}
}
