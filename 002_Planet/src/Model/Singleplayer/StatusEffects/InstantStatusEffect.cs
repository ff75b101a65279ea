/*
 * Base for one-shot effects that subclasses carry out directly in Eat and ApplySplash. There is no
 * timer and nothing to save or load, SetActive does nothing, and GetStatusEffect returns null.
 */
using System.Collections.Generic;
using LibNbt.Tags;
using Planet.Model.Singleplayer.Entity;
using protocol;
using Zenjector.Interface;

namespace Planet.Model.Singleplayer.StatusEffects
{
	public abstract class InstantStatusEffect : IEatStatusEffect, ISplashStatusEffect
	{
		/// <summary>
		/// Subclasses read this in Eat and ApplySplash, so Initialize must run first.
		/// </summary>
		protected ILivingEntity LivingEntity;

		protected abstract pStatusEffectType EffectType { get; }

		public abstract void Eat(int id, int metadata);

		public abstract void ApplySplash(int metadata, float distance);

		/// <summary>
		/// Nothing in this class sets it, so it stays false unless a subclass does.
		/// </summary>
		public bool Enable { get; protected set; }

		public virtual bool IsInit
		{
			get { return LivingEntity != null; }
		}

		public virtual IList<IReleasable> Release()
		{
			LivingEntity = null;
			return new List<IReleasable>();
		}

		public virtual pStatusEffect GetStatusEffect()
		{
			return null;
		}

		public virtual void Initialize(ILivingEntity entity)
		{
			LivingEntity = entity;
		}

		public void LoadFromNBT(NbtCompound compound)
		{

		}

		public void Reset()
		{

		}

		public void SaveToNBT(List<NbtTag> nbtList)
		{

		}

		public virtual void SetActive(bool isActive)
		{

		}

	}
}
