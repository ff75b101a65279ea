/*
 * Pool of droppable item views that adds pickup handling, animation checks and an added-item event
 * to the map entity pool base.
 */
using System;
using System.Collections.Generic;
using Planet.View.Entity;
using UnityEngine;
using Zenjector.Interface;

namespace Planet.Service.EntityPool
{
	public interface IDroppableItemPool : IMapEntityPoolBase<IDroppableItemView>
	{
		event Action DroppableItemAdded;

		/// <summary>
		/// The set has a setter, so callers can replace the whole set of ids locked for pickup, not
		/// just edit it.
		/// </summary>
		HashSet<long> DropItemsLockedForPickUp { get; set; }

		void CheckAnimationDroppableItems();
		/// <summary>
		/// The 3000 default is declared here, so calls made through this interface get it whatever
		/// default the implementation declares.
		/// </summary>
		void DelayedUnlockItemPickup(long id, float dropItemUnlockInterval = 3000);
		void PickUpItem(long id, Vector3 sourcePlayerPosition);
	}
}
