/*
 * Instant effect that adds 4 health per level step to the entity, in full when consumed or scaled
 * by distance for a splash.
 */
using LibNbt.Tags;
using Planet.Model.Singleplayer.Entity;
using UnityEngine;

namespace Planet.Model.Singleplayer.StatusEffects
{
	public class HealingStatusEffect : InstantStatusEffect
	{
		protected override protocol.pStatusEffectType EffectType => protocol.pStatusEffectType.INSTANT_HEALTH;

		private readonly IStatusEffectService _statusEffectService;

		public HealingStatusEffect(IStatusEffectService statusEffectService)
		{
			_statusEffectService = statusEffectService;
		}

		private const int HpPerLevel = 4;

		/// <summary>
		/// Distance scales the amount from full at 0 to nothing at 4 or more, e.g. level 1 at
		/// distance 1 heals (int)(8 * 0.75) = 6.
		/// </summary>
		public override void ApplySplash(int metadata, float distance)
		{
			var data = _statusEffectService.GetEffectData(EffectType, 438, metadata);
			LivingEntity.Health += (int) (HpPerLevel * (data.Level + 1) * Mathf.Clamp01((4 - distance) / 4));
		}

		public override void Eat(int id, int metadata)
		{
			var data = _statusEffectService.GetEffectData(EffectType, id, metadata);
			LivingEntity.Health += HpPerLevel * (data.Level + 1);
		}
	}
}
