/*
 * Base for effects with a countdown. EffectData holds the level, total ticks and ticks left in a
 * nullable struct, where null means the effect is not running. GetStatusEffect reports the effect
 * only once it is initialized and running. SaveToNBT and LoadFromNBT round-trip the three numbers
 * under Level, TicksLeft and Duration. Ticking and activation are left to subclasses.
 */
using System.Collections.Generic;
using LibNbt.Tags;
using Planet.Model.Singleplayer.Entity;
using Planet.Service.Tools;
using Zenjector.Interface;

namespace Planet.Model.Singleplayer.StatusEffects
{
	public abstract class LastingStatusEffect : IStatusEffect
	{
		protected readonly IToolsService ToolsService;

		protected LastingStatusEffect(IToolsService toolsService)
		{
			ToolsService = toolsService;
		}

		public bool Enable { get; protected set; }

		protected struct EffectData
		{
			public int Level;
			public int TicksLeft;
			public int DurationPerTicks;

			public EffectData(StatusEffectData data)
			{
				// Duration is multiplied by 20 to get ticks, and the extra tick makes the total
				// one more than TicksLeft, e.g. a duration of 30 gives 601 total and 600 left.
				DurationPerTicks = data.Duration * 20 + 1;
				Level = data.Level;
				TicksLeft = DurationPerTicks - 1;
			}

			public EffectData(int durationsPerTicks, int level, int tickLeft)
			{
				DurationPerTicks = durationsPerTicks;
				Level = level;
				TicksLeft = tickLeft;
			}

			/// <summary>
			/// Returns true once the counter reaches zero or below, e.g. from 1 the next call
			/// returns true.
			/// </summary>
			public bool Tick()
			{
				TicksLeft--;
				return TicksLeft <= 0;
			}
		}

		/// <summary>
		/// Null means no effect is running.
		/// </summary>
		protected EffectData? Data;

		public virtual IList<IReleasable> Release()
		{
			return new List<IReleasable>();
		}

		protected abstract protocol.pStatusEffectType EffectType { get; }

		public abstract bool IsInit { get; }

		public abstract void Initialize(ILivingEntity entity);

		public abstract void Reset();

		public protocol.pStatusEffect GetStatusEffect()
		{
			if (IsInit)
			{
				if (Data != null)
				{
					return new protocol.pStatusEffect
					{
						type = EffectType,
						level = Data.Value.Level,
						ticks_left = Data.Value.TicksLeft
					};
				}
			}

			return null;
		}

		public void LoadFromNBT(NbtCompound compound)
		{
			var level = compound.Get<NbtInt>("Level").Value;
			var ticksLeft = compound.Get<NbtInt>("TicksLeft").Value;
			// Duration here holds the saved DurationPerTicks value, so it goes straight into the
			// three-argument constructor without the times-20 scaling.
			var duration = compound.Get<NbtInt>("Duration").Value;
			var data = new EffectData(duration, level, ticksLeft);
			Data = data;
		}

		public abstract void SetActive(bool isActive);

		protected abstract void TimeControllerOnTick();

		public void SaveToNBT(List<NbtTag> nbtList)
		{
			if (Data != null)
			{
				NbtCompound nbtStatusEffect = new NbtCompound();
				nbtStatusEffect.Tags.Add(new NbtInt("Id", ((int)EffectType)));
				nbtStatusEffect.Tags.Add(new NbtInt("Level", Data.Value.Level));
				nbtStatusEffect.Tags.Add(new NbtInt("TicksLeft", Data.Value.TicksLeft));
				nbtStatusEffect.Tags.Add(new NbtInt("Duration", Data.Value.DurationPerTicks));
				nbtStatusEffect.Tags.Add(new NbtString("Type", EffectType.ToString()));
				nbtList.Add(nbtStatusEffect);
			}
		}
	}
}
