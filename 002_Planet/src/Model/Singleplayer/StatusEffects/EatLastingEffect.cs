/*
 * Base for timed effects started by eating or by a splash. The effect service turns an item id and
 * metadata into StatusEffectData, a chance roll decides whether it takes hold, and a new effect
 * subscribes to the time controller's Tick to count down its remaining ticks. Reapplying keeps the
 * longer duration and the higher or equal level. When the countdown ends, FinishEffect clears Data
 * and PreviousLevel and asks the entity to refresh its effects. Subclasses change entity stats in
 * ApplyEffect and FinishEffect.
 */
using System.Collections.Generic;
using Planet.Model.Singleplayer.Entity;
using Planet.Service.Tools;
using UnityEngine;
using Zenjector.Interface;

namespace Planet.Model.Singleplayer.StatusEffects
{
	public abstract class EatLastingEffect : LastingStatusEffect, IEatStatusEffect, ISplashStatusEffect
	{
		/// <summary>
		/// -1 means no level has been applied yet; subclasses compare against it to undo a previous
		/// level before applying a new one.
		/// </summary>
		protected int PreviousLevel = -1;
		private readonly IStatusEffectService _statusEffectService;
		/// <summary>
		/// Marks the effect as one that should tick; SetActive and Reset touch the Tick
		/// subscription only while this is true.
		/// </summary>
		protected bool IsTick;

		protected EatLastingEffect(IToolsService toolsService, IStatusEffectService statusEffectService) : base(toolsService)
		{
			_statusEffectService = statusEffectService;
		}

		public bool IsActive => Data != null;

		public override bool IsInit => LivingEntity != null;

		protected ILivingEntity LivingEntity;

		public virtual void Eat(int id, int metadata)
		{
			TryApplyEffect(_statusEffectService.GetEffectData(EffectType, id, metadata));
		}

		public override IList<IReleasable> Release()
		{
			ToolsService.TimeController.Tick -= TimeControllerOnTick;
			LivingEntity = null;
			return base.Release();
		}

		/// <summary>
		/// Restored Data, such as from LoadFromNBT, is applied immediately with ticking marked on,
		/// but the Tick handler is only subscribed later by SetActive(true).
		/// </summary>
		public override void Initialize(ILivingEntity entity)
		{
			LivingEntity = entity;
			if (Data != null)
			{
				IsTick = true;
				ApplyEffect();
			}
		}

		public override void Reset()
		{
			if (IsTick)
			{
				ToolsService.TimeController.Tick -= TimeControllerOnTick;
			}

			// Unsubscribes from Tick and, if an effect is running on an initialized entity, ends
			// it as if it had expired.
			if (IsActive && IsInit && LivingEntity != null)
			{
				FinishEffect();
			}
		}

		public override void SetActive(bool isActive)
		{
			if (Enable != isActive)
			{
				Enable = isActive;

				if (Enable && IsTick)
				{
					ToolsService.TimeController.Tick += TimeControllerOnTick;
					LivingEntity.UpdateStatusEffects();
				}
				else if(IsTick)
				{
					ToolsService.TimeController.Tick -= TimeControllerOnTick;
				}
			}
		}

		public void ApplySplash(int metadata, float distance)
		{
			// Passes the fixed id 438 to the service. Duration is scaled linearly by (4 -
			// distance) / 4 and kept at least 1, e.g. 30 at distance 1 gives 22, and distance 4 or
			// more gives 1. Chance and level are kept.
			StatusEffectData effectData = _statusEffectService.GetEffectData(EffectType, 438, metadata);
			effectData = new StatusEffectData(duration: (int) Mathf.Clamp(effectData.Duration * ((4 - distance) / 4), 1, float.MaxValue),
				level: effectData.Level,
				chance: effectData.Chance);
			TryApplyEffect(effectData);
		}

		protected override void TimeControllerOnTick()
		{
			// Data is a nullable struct, so its value is copied, ticked and written back; without
			// the write-back the countdown would not advance.
			var data = Data.Value;
			if (data.Tick())
			{
				ToolsService.TimeController.Tick -= TimeControllerOnTick;
				FinishEffect();
			}
			else
			{
				Data = data;
			}
		}

		protected virtual void ApplyEffect()
		{

		}

		protected virtual void FinishEffect()
		{
			IsTick = false;
			PreviousLevel = -1;
			Data = null;
			LivingEntity.UpdateStatusEffects();
		}

		void TryApplyEffect(StatusEffectData effect)
		{
			if (effect == null)
			{
				return;
			}

			// Random.Range(0f, 1f) returns a float between 0 and 1 inclusive, so a chance of 1 or
			// more always passes.
			if (effect.Chance >= Random.Range(0f, 1f))
			{
				if (Data != null)
				{
					var data = Data.Value;
					var needToUpdate = false;
					// Only a longer duration restarts the countdown; a shorter one leaves the
					// running timer alone.
					if (effect.DurationPerTicks > data.TicksLeft)
					{
						needToUpdate = true;
						data.DurationPerTicks = effect.DurationPerTicks;
						data.TicksLeft = effect.DurationPerTicks;
					}
					// An equal or higher level replaces the current one and reruns ApplyEffect;
					// Data is stored first because ApplyEffect reads it.
					if (effect.Level >= data.Level)
					{
						needToUpdate = true;
						data.Level = effect.Level;
						Data = data;
						ApplyEffect();
					}
					Data = data;
					if (needToUpdate)
					{
						LivingEntity.UpdateStatusEffects();
					}
				}
				else
				{
					// First application: subscribes to Tick, builds EffectData from the duration,
					// applies the effect and notifies the entity.
					IsTick = true;
					ToolsService.TimeController.Tick += TimeControllerOnTick;
					Data = new EffectData(effect);
					ApplyEffect();
					LivingEntity.UpdateStatusEffects();
				}
			}
		}
	}
}
