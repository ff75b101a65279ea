/*
 * Pool of general map entity views that adds arrow and snowball events, intersection checks, item
 * pickup and the nickname set to the map entity pool base.
 */
using System;
using System.Collections.Generic;
using Planet.Model.Network.Protobuf.Event;
using Planet.Tools.Map;
using UnityEngine;
using Planet.View.Entity;

namespace Planet.Service.EntityPool
{
	public interface IMapEntityPool : IMapEntityPoolBase<IMapEntityView>
	{
		event Action<long> ArrowAdded;
		event Action<long, long, Ray, float> CheckIntersection;
		event Action<long> SnowballAdded;
		
		/// <summary>
		/// Settable, so callers can replace the whole set of arrow ids locked for pickup.
		/// </summary>
		HashSet<long> ArrowsLockedForPickUp { get; set; }
		HashSet<IEntityNickname> EntityNames { get; }
		
		/// <summary>
		/// Unlike the same method on IDroppableItemPool and IEntityPoolService, this declaration
		/// has no default interval, so every caller through this interface must pass one.
		/// </summary>
		void DelayedUnlockItemPickup(long id, float dropItemUnlockInterval);
		void PickUpItem(long id, Vector3 sourcePlayerPosition);
	}
}
