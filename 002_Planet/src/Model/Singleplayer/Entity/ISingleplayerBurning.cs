/*
 * Entity component for fire state. It can be enabled or disabled, takes a burning time and raises
 * ChangeBurning. It loads its state from an NBT compound and writes it into a list of NBT tags for
 * saving.
 */
using System;
using System.Collections.Generic;
using Planet.Controller.Environment;
using LibNbt.Tags;
using Planet.Service.Singleplayer.Components;
using Zenjector.Interface;

namespace Planet.Model.Singleplayer.Entity
{
	public interface ISingleplayerBurning : IEntityComponent
	{
		event Action ChangeBurning;

		bool IsBurning { get; set; }

		void Disable();
		void Enable();
		void LoadFromNbt(NbtCompound tag);
		void SaveToNbt(List<NbtTag> tag);
		void SetBurningTime(float time);
	}
}
