/*
 * Base for effects that never expire: they report level 0 with int.MaxValue ticks left, save only
 * their id and type name, and load nothing. SetActive toggles Enable and calls OnEnable or
 * OnDisable only when the state actually changes. It then asks the entity to refresh its effects.
 * Subclasses apply and undo their stat change in those two hooks.
 */
using System.Collections.Generic;
using LibNbt.Tags;
using Planet.Model.Singleplayer.Entity;
using protocol;
using Zenjector.Interface;

namespace Planet.Model.Singleplayer.StatusEffects
{
	public abstract class InfinityStatusEffect : IStatusEffect
	{
		public virtual bool Enable { get; protected set; }

		public IList<IReleasable> Release()
		{
			LivingEntity = null;
			return null;
		}

		public pStatusEffect GetStatusEffect()
		{
			return new pStatusEffect
			{
				type = EffectType,
				level = 0,
				ticks_left = int.MaxValue
			};
		}

		public virtual bool IsInit { get; protected set; }

		protected ILivingEntity LivingEntity;

		protected abstract pStatusEffectType EffectType { get; }

		public void Initialize(ILivingEntity entity)
		{
			LivingEntity = entity;
			IsInit = true;
		}

		public virtual void LoadFromNBT(NbtCompound compound)
		{

		}

		public void Reset()
		{

		}

		/// <summary>
		/// Only Id and Type are written because there is no level or timer to restore.
		/// </summary>
		public virtual void SaveToNBT(List<NbtTag> nbtList)
		{
			NbtCompound nbtStatusEffect = new NbtCompound();
			nbtStatusEffect.Tags.Add(new NbtInt("Id", ((int)EffectType)));
			nbtStatusEffect.Tags.Add(new NbtString("Type", EffectType.ToString()));
			nbtList.Add(nbtStatusEffect);
		}

		public void SetActive(bool isActive)
		{
			if (Enable != isActive)
			{
				Enable = isActive;
				if (Enable)
				{
					OnEnable();
				}
				else
				{
					OnDisable();
				}
				// Needs Initialize to have run, since LivingEntity is dereferenced here.
				LivingEntity.UpdateStatusEffects();
			}
		}

		protected virtual void OnDisable()
		{

		}
		protected virtual void OnEnable()
		{

		}
	}
}
