/*
 * A mob that ages and breeds. It exposes age and breeding components and the set of item ids that
 * lure it. It can create a child from another ageable entity, build a map entity update event, and
 * advance its growth. LuringItems is a hash set, so checking a held item id is a constant-time
 * lookup and duplicates collapse.
 */
using System.Collections.Generic;
using Planet.Controller.Environment;
using Planet.Model.Network.Protobuf.Event;
using Planet.Model.Particles;
using Planet.Service.Path;
using Planet.Service.Singleplayer;
using Planet.Service.Singleplayer.AITask;
using Planet.Controller.Map;
using Planet.Model.Entity;
using Planet.Model.Options;
using Planet.Model.Singleplayer.Entity.Age;
using Planet.Model.Singleplayer.Entity.Breeding;
using Planet.Model.Singleplayer.StatusEffects;
using LibNbt.Tags;
using protocol;
using UnityEngine;
using Zenjector.Interface;

namespace Planet.Model.Singleplayer.Entity
{
	public interface IAgeableEntity : IMob
	{
		ISingleplayerAge Age { get; }
		ISingleplayerBreeding Breeding { get; }

		/// <summary>
		/// Коллекция предметов, привлекающих сущность
		/// </summary>
		HashSet<short> LuringItems { get; }

		IAgeableEntity CreateChild(IAgeableEntity ageableEntity);
		MapEntityUpdatedEvent CreateUpdatedEvent();
		void GrowingUp();
	}
}
