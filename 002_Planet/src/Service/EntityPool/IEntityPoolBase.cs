/*
 * Generic base for pools of map entity views. Views are held both in a dictionary keyed by long id
 * and in per-chunklet lists keyed by Vector3i, so id lookups and area lookups use separate
 * structures. It adds removal by id, an observer position, shadow updates and a renderer-enabled
 * flag to the common pool operations.
 */
using System;
using System.Collections.Generic;
using Planet.Model.Network.Protobuf.Event;
using Planet.Tools.Map;
using Planet.View.Entity;
using protocol;
using UnityEngine;
using Zenjector.Interface;

namespace Planet.Service.EntityPool
{
	public interface IEntityPoolBase<T> : IPoolBase where T : class, IMapEntityView
	{
		/// <summary>
		/// The event is typed to IMapEntityView rather than T, so a single handler can subscribe to
		/// pools of different view types.
		/// </summary>
		event Action<IMapEntityView> EntityRemoved;

		Dictionary<Vector3i, List<T>> EntitiesInChunklets { get; }
		Dictionary<long, T> EntitiesPool { get; }
		bool EntityRenderersEnabled { get; }

		void RemoveEntity(long id);
		void SetObserverPosition(Vector3 observerPosition);
		void UpdateShadows();
	}
}
