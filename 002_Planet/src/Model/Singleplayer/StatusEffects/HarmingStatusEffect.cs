/*
 * Instant effect that damages the entity by 6 health per level step with the POTION damage type,
 * in full when consumed or scaled down by splash distance.
 */
using LibNbt.Tags;
using Planet.Model.Singleplayer.Entity;
using protocol;
using UnityEngine;

namespace Planet.Model.Singleplayer.StatusEffects
{
	public class HarmingStatusEffect : InstantStatusEffect
	{
		protected override pStatusEffectType EffectType => pStatusEffectType.INSTANT_DAMAGE;

		private readonly IStatusEffectService _statusEffectService;

		public HarmingStatusEffect(IStatusEffectService statusEffectService)
		{
			_statusEffectService = statusEffectService;
		}

		private const int HpPerLevel = 6;

		/// <summary>
		/// Damage falls linearly to zero at distance 4 and is truncated to int, e.g. level 0 at
		/// distance 2 gives 6 * 0.5 = 3. The service is given the fixed id 438.
		/// </summary>
		public override void ApplySplash(int metadata, float distance)
		{
			var data = _statusEffectService.GetEffectData(EffectType, 438, metadata);
			((ISingleplayerEntity) LivingEntity).DamageEntity((int) (HpPerLevel * (data.Level + 1) * Mathf.Clamp01((4 - distance) / 4)), pDamageType.POTION);
		}

		public override void Eat(int id, int metadata)
		{
			var data = _statusEffectService.GetEffectData(EffectType, id, metadata);
			((ISingleplayerEntity) LivingEntity).DamageEntity(HpPerLevel * (data.Level + 1), pDamageType.POTION);
		}
	}
}
