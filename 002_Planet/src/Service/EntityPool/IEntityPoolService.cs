using System;
using System.Collections.Generic;
using Zenjector.Interface;
using Planet.Tools.Map;
using Planet.View.Entity;
using protocol;
using UnityEngine;

namespace Planet.Service.EntityPool
{
	/// <summary>
	/// Single service over several entity kinds: droppable items, enemies, map entities and splash
	/// entities. It also carries the entity nickname set and the two pickup lock sets. Its events,
	/// lock sets and delayed unlock repeat members that IDroppableItemPool and IMapEntityPool
	/// declare separately, so callers can use one interface.
	/// </summary>
	public interface IEntityPoolService : IPoolBase
	{
		/// <summary>
		/// Same argument types as the CheckIntersection events on IMapEntityPool and
		/// ISplashEntityPool.
		/// </summary>
		event Action<long, long, Ray, float> CheckIntersection;
		event Action DroppableItemAdded;
		event Action<string, long, string, pDamageType> EntityKilled;
		event Action<string, Vector3, bool, bool> PlayerHit;
		event Action<Vector3i, bool> UpdateChunkletCollider;
		event Action PlayersArrowAdded;
		
		/// <summary>
		/// Both lock sets have setters, so callers can swap in a new set of ids.
		/// </summary>
		HashSet<long> ArrowsLockedForPickUp { get; set; }
		HashSet<long> DropItemsLockedForPickUp { get; set; }
		
		Dictionary<long, IDroppableItemView> DroppableItems { get; }
		Dictionary<Vector3i, List<IDroppableItemView>> DroppableItemsInChunklets { get; }
		
		Dictionary<long, IEnemyView> Enemies { get; }
		Dictionary<Vector3i, List<IEnemyView>> EnemiesInChunklets { get; }

		HashSet<IEntityNickname> EntityNames { get; }
		
		Dictionary<long, IMapEntityView> MapEntities { get; }
		Dictionary<Vector3i, List<IMapEntityView>> MapEntitiesInChunklets { get; }

		/// <summary>
		/// Unlike the three collections above, splash entities are exposed only by id, with no
		/// per-chunklet dictionary.
		/// </summary>
		Dictionary<long, ISplashEntityView> SplashEntities { get; }

		void CheckInitialAnimationDroppableItem();
		/// <summary>
		/// Same 3000 default as IDroppableItemPool; IMapEntityPool's version of this method has no
		/// default.
		/// </summary>
		void DelayedUnlockItemPickup(long id, float dropItemUnlockInterval = 3000);
		string GetLivingEntityName(long entityId);
		IMapEntityView GetMapEntity(long id);
		void PlayBuildAnimation(long playerId);
		void SetOptionsConditionForShadow(bool state);
	}
}
