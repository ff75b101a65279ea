/*
 * A projectile entity used as a fishing hook. It reports whether it is in water and raises
 * WaterTouched. Outside code can both read and set its bite flag.
 */
using System;
using Planet.Controller.Environment;
using Planet.Model.Map.Item;
using Planet.Model.Network.Protobuf.Event;
using Planet.Enums;
using Planet.Tools;
using protocol;
using LibNbt.Tags;
using Planet.Controller.Map;
using Planet.Model.Entity;
using Planet.Model.Options;
using Planet.Model.Particles;
using Planet.Service.Singleplayer.AITask;
using UnityEngine;
using Zenjector.Interface;

namespace Planet.Model.Singleplayer.Entity
{
    public interface IFishingHook : ISingleplayerProjectileEntity
	{
		event Action WaterTouched;

		bool IsBite { get; set; }

		bool IsInWater { get; }
	}
}
