using System;
using System.Collections.Generic;
using Planet.Controller.Environment;
using LibNbt.Tags;
using Planet.Service.Singleplayer.Components;
using Planet.Tools.Map;
using UnityEngine;
using Zenjector.Interface;

namespace Planet.Model.Singleplayer.Entity
{
	/// <summary>
	/// Oxygen for one entity: AtWater and AtAir switch state, UpdateTick spends or refills air, and
	/// ChangeHealth reports drowning damage.
	/// </summary>
	public interface ISingleplayerBreath : IEntityComponent
	{
		event Action<int> ChangeAirLevel;
		event Action<bool> ChangeBreathState;
		event Action<int> ChangeHealth;

		bool IsUnderwater { get; }
		int OxygenPoints { get; }

		void AtAir();
		void AtWater();
		/// <summary>
		/// LoadFromNbt reads what SaveToNbt wrote; keep the tag names of both in step.
		/// </summary>
		void LoadFromNbt(NbtCompound compound);
		void Reset();
		void SaveToNbt(List<NbtTag> tags);
		/// <summary>
		/// Задаёт иммунитет к утоплению, для той сущности в которой будет активирован компонент.
		/// </summary>
		/// <param name="isImmunity"></param>
		void SetDrownImmunity(bool isImmunity);
		void UpdateTick(Vector3i position);
	}
}
