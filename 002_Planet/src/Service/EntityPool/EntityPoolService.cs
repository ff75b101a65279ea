/*
 * Acts as a single front for four entity pools: other players (enemies), map entities such as
 * mobs, arrows and hooks, droppable items, and splash potions. Network events from the process
 * event service are routed to the pool that holds or should hold the entity, and pool events are
 * passed on through this service's own events. A per-chunklet list of dead farm mobs is kept, and
 * UpdateChunkletCollider is raised when a chunklet gains its first corpse or loses its last one.
 * The constructor attaches the tick handler that collides the player with nearby enemies and mobs.
 * Initialize must run before the other event handlers are attached, and Release detaches them and
 * hands back pools for release.
 */
using System;
using System.Collections.Generic;
using Planet.Controller;
using Planet.Controller.Audio;
using Planet.Controller.Entity;
using Planet.Controller.Environment;
using Planet.Enums;
using Planet.Enums.Thread;
using Planet.Model.Audio;
using Planet.Model.Entity;
using Planet.Model.Map;
using Planet.Model.Network.Multiplayer;
using Planet.Model.Network.Protobuf.Event;
using Planet.Model.Options;
using Planet.Service.Collision;
using Planet.Service.Friendship;
using Planet.Service.Network;
using Planet.Service.Tools;
using Planet.Tools;
using Planet.Tools.Map;
using Planet.View.Entity;
using protocol;
using UnityEngine;
using Zenjector.Interface;

namespace Planet.Service.EntityPool
{
	/// <summary>
	/// The collection properties pass straight through to the matching pool properties, so callers
	/// read and change pool state rather than anything held here.
	/// </summary>
	public class EntityPoolService : IEntityPoolService
	{
		/// <summary>
		/// Delay in milliseconds given to the delayed launcher before HitPlayer runs when an enemy
		/// or map entity struck the player; the striker's attack animation starts at once, before
		/// this delay.
		/// </summary>
		private const int DamageVisualizationDelayInMilliseconds = 300;

		private readonly IAudio _audio;
		private readonly IAudioController _audioController;
		private readonly ICollisionEntityService<IEnemyView> _collisionEnemyService;
		private readonly ICollisionEntityService<IMapEntityView> _collisionMapEntityService;
		/// <summary>
		/// Key is the chunklet holding the block under each corpse; the list holds dead sheep,
		/// pigs, cows and chickens lying there. An entry exists only while its list is non-empty,
		/// because the last removal deletes the key.
		/// </summary>
		private readonly Dictionary<Vector3i, List<IMobEntityView>> _corpseInChunklets = new Dictionary<Vector3i, List<IMobEntityView>>();
		private readonly IDelayedStartLauncher _delayedStartLauncher;
		private readonly IDroppableItemPool _droppableItemPool;
		private readonly IEnemyPool _enemyPool;
		private readonly IEnvironmentController _environmentController;
		private readonly IFriendshipService _friendshipService;
		private readonly IMap _map;
		private readonly IMapEntityPool _mapEntityPool;
		private readonly IOptions _options;
		private readonly IPlayerController _playerController;
		private readonly IProcessEventService _processEventService;
		private readonly ISplashEntityPool _splashEntityPool;
		private readonly IThreadController _threadController;
		private readonly IToolsService _toolsService;

		/// <summary>
		/// Last chunk the player was seen in; set by CheckInitialAnimationDroppableItem and
		/// compared in PlayerControllerOnTransformChanged so the droppable animation check reruns
		/// only when the chunk changes.
		/// </summary>
		private Vector2i _playerChunkPosition;


		public EntityPoolService(IProcessEventService processEventService,
			IEnvironmentController environmentController,
			IPlayerController playerController,
			IThreadController threadController,
			IAudioController audioController,
			IMap map,
			IFriendshipService friendshipService,
			IToolsService toolsService,
			IOptions options,
			IAudio audio,
			IMapEntityPool mapEntityPool,
			IDroppableItemPool droppableItemPool,
			ISplashEntityPool splashEntityPool,
			IDelayedStartLauncher delayedStartLauncher,
			IEnemyPool enemyPool,
			ICollisionEntityService<IEnemyView> collisionEnemyService,
			ICollisionEntityService<IMapEntityView> collisionMapEntityService)
		{
			_processEventService = processEventService;
			_environmentController = environmentController;
			_map = map;
			_mapEntityPool = mapEntityPool;
			_playerController = playerController;
			_threadController = threadController;
			_audioController = audioController;
			_friendshipService = friendshipService;
			_toolsService = toolsService;
			_options = options;
			_audio = audio;
			_delayedStartLauncher = delayedStartLauncher;
			_droppableItemPool = droppableItemPool;
			_splashEntityPool = splashEntityPool;
			_enemyPool = enemyPool;
			_collisionEnemyService = collisionEnemyService;
			_collisionMapEntityService = collisionMapEntityService;

			// The tick handler is attached here rather than in Subscribe, so player collisions are
			// checked from construction on, before Initialize; only Release detaches it.
			_toolsService.TimeController.Tick += TimeControllerOnTick;
		}

		public event Action DroppableItemAdded;

		public event Action PlayersArrowAdded;

		public event Action<long, long, Ray, float> CheckIntersection;

		public event Action<string, long, string, pDamageType> EntityKilled;

		public event Action<string, Vector3, bool, bool> PlayerHit;

		public event Action<Vector3i, bool> UpdateChunkletCollider;

		/// <summary>
		/// The setter replaces the map-entity pool's set with the given one.
		/// </summary>
		public HashSet<long> ArrowsLockedForPickUp
		{
			get { return _mapEntityPool.ArrowsLockedForPickUp; }
			set { _mapEntityPool.ArrowsLockedForPickUp = value; }
		}

		/// <summary>
		/// The setter replaces the droppable pool's set with the given one.
		/// </summary>
		public HashSet<long> DropItemsLockedForPickUp
		{
			get { return _droppableItemPool.DropItemsLockedForPickUp; }
			set { _droppableItemPool.DropItemsLockedForPickUp = value; }
		}

		public Dictionary<long, IDroppableItemView> DroppableItems
		{
			get { return _droppableItemPool.EntitiesPool; }
		}

		public Dictionary<Vector3i, List<IDroppableItemView>> DroppableItemsInChunklets
		{
			get { return _droppableItemPool.EntitiesInChunklets; }
		}

		public Dictionary<long, IEnemyView> Enemies
		{
			get { return _enemyPool.EntitiesPool; }
		}

		public Dictionary<Vector3i, List<IEnemyView>> EnemiesInChunklets
		{
			get { return _enemyPool.EntitiesInChunklets; }
		}

		public HashSet<IEntityNickname> EntityNames
		{
			get { return _mapEntityPool.EntityNames; }
		}

		public Dictionary<long, IMapEntityView> MapEntities
		{
			get { return _mapEntityPool.EntitiesPool; }
		}

		public Dictionary<Vector3i, List<IMapEntityView>> MapEntitiesInChunklets
		{
			get { return _mapEntityPool.EntitiesInChunklets; }
		}

		public Dictionary<long, ISplashEntityView> SplashEntities
		{
			get { return _splashEntityPool.EntitiesPool; }
		}

		/// <summary>
		/// Seeds the stored chunk so later comparisons start from the player's current chunk.
		/// </summary>
		public void CheckInitialAnimationDroppableItem()
		{
			_playerChunkPosition = _playerController.ChunkPosition;
			_droppableItemPool.CheckAnimationDroppableItems();
		}

		/// <summary>
		/// The id is checked against both pools independently, so an id present in both is unlocked
		/// in both.
		/// </summary>
		public void DelayedUnlockItemPickup(long id, float dropItemUnlockInterval = 3000f)
		{
			if (DroppableItems.ContainsKey(id))
			{
				_droppableItemPool.DelayedUnlockItemPickup(id, dropItemUnlockInterval);
			}

			if (MapEntities.ContainsKey(id))
			{
				_mapEntityPool.DelayedUnlockItemPickup(id, dropItemUnlockInterval);
			}
		}

		/// <summary>
		/// Negative ids are tried as map entities first. A negative id found there that is not a
		/// mob returns null; one not found there falls through to the enemy lookup. For example, an
		/// arrow with id -5 gives null, and an unknown -5 is then looked up among enemies.
		/// </summary>
		public string GetLivingEntityName(long entityId)
		{
			IMapEntityView mapEntityView;
			if (entityId < 0 && MapEntities.TryGetValue(entityId, out mapEntityView))
			{
				var mobEntityView = mapEntityView as IMobEntityView;
				if (mobEntityView == null)
				{
					return null;
				}

				return mobEntityView.Mob.Name;
			}

			IEnemyView enemyView;
			if (!Enemies.TryGetValue(entityId, out enemyView))
			{
				return null;
			}

			return enemyView.Enemy.Name;
		}

		/// <summary>
		/// Map entities are searched before splash entities; returning a splash view as
		/// IMapEntityView compiles only because the splash view type converts to it.
		/// </summary>
		public IMapEntityView GetMapEntity(long id)
		{
			IMapEntityView mapEntityView;
			if (_mapEntityPool.EntitiesPool.TryGetValue(id, out mapEntityView))
			{
				return mapEntityView;
			}

			ISplashEntityView splashEntityView;
			if (SplashEntities.TryGetValue(id, out splashEntityView))
			{
				return splashEntityView;
			}

			return null;
		}

		public void PlayBuildAnimation(long playerId)
		{
			IEnemyView enemyView;
			if (Enemies.TryGetValue(playerId, out enemyView))
			{
				enemyView.DigAnimation(true);
			}
		}

		public void SetOptionsConditionForShadow(bool state)
		{
			foreach (var enemy in Enemies.Values)
			{
				enemy.SetOptionsConditionForShadow(state);
			}

			foreach (var mapEntity in MapEntities.Values)
			{
				mapEntity.SetOptionsConditionForShadow(state);
			}

			foreach (var droppable in DroppableItems.Values)
			{
				droppable.SetOptionsConditionForShadow(state);
			}
		}

		/// <summary>
		/// The single &amp; evaluates both operands; the early return happens only when enemy
		/// renderers are disabled and the chunklet is near the player. In every other case all four
		/// pools check visibility.
		/// </summary>
		public void CheckVisibilityEntity(Vector3i position, bool nearPlayer)
		{
			if (!_enemyPool.EntityRenderersEnabled & nearPlayer)
			{
				return;
			}

			_mapEntityPool.CheckVisibilityEntity(position, nearPlayer);
			_droppableItemPool.CheckVisibilityEntity(position, nearPlayer);
			_splashEntityPool.CheckVisibilityEntity(position, nearPlayer);
			_enemyPool.CheckVisibilityEntity(position, nearPlayer);
		}

		/// <summary>
		/// Clearing is queued to the main thread instead of being done on the calling thread;
		/// chunkPosition is captured by the lambda.
		/// </summary>
		public void ClearChunkEntities(Vector2i chunkPosition)
		{
			_threadController.AddTaskToMainThread(
				() =>
				{
					_mapEntityPool.ClearChunkEntities(chunkPosition);
					_droppableItemPool.ClearChunkEntities(chunkPosition);
					_splashEntityPool.ClearChunkEntities(chunkPosition);
					_enemyPool.ClearChunkEntities(chunkPosition);
				});
		}

		/// <summary>
		/// The corpse map is emptied without raising UpdateChunkletCollider(false) for the
		/// chunklets it held.
		/// </summary>
		public void ClearEntityPools()
		{
			_corpseInChunklets.Clear();

			_mapEntityPool.ClearEntityPools();
			_splashEntityPool.ClearEntityPools();
			_droppableItemPool.ClearEntityPools();
			_enemyPool.ClearEntityPools();
		}

		public void EnableEntityRenderers(bool enable)
		{
			_enemyPool.EnableEntityRenderers(enable);
			_mapEntityPool.EnableEntityRenderers(enable);
			_droppableItemPool.EnableEntityRenderers(enable);
			_splashEntityPool.EnableEntityRenderers(enable);
		}

		/// <summary>
		/// Order: the pools are initialized, given the player's position as observer, and only then
		/// are event handlers attached.
		/// </summary>
		public void Initialize()
		{
			_enemyPool.Initialize();
			_mapEntityPool.Initialize();
			_droppableItemPool.Initialize();
			_splashEntityPool.Initialize();

			UpdateObserverPosition(_playerController.Position);
			Subscribe();
		}

		public void UpdateEntityLight()
		{
			_enemyPool.UpdateEntityLight();
			_mapEntityPool.UpdateEntityLight();
			_droppableItemPool.UpdateEntityLight();
			_splashEntityPool.UpdateEntityLight();
		}

		/// <summary>
		/// This overload updates the enemy, map-entity and droppable pools; the splash pool is
		/// updated by the parameterless overload.
		/// </summary>
		public void UpdateEntityLight(Vector3i chunkletPosition)
		{
			_enemyPool.UpdateEntityLight(chunkletPosition);
			_mapEntityPool.UpdateEntityLight(chunkletPosition);
			_droppableItemPool.UpdateEntityLight(chunkletPosition);
		}

		/// <summary>
		/// Handlers are detached, every subscriber of this service's events is dropped, end-frame
		/// tasks on the thread controller are cleared, and the tick handler is removed. The
		/// returned list holds the map-entity, droppable and splash pools for the caller to
		/// release.
		/// </summary>
		public IList<IReleasable> Release()
		{
			Unsubscribe();
			CheckIntersection = null;
			DroppableItemAdded = null;
			EntityKilled = null;
			PlayerHit = null;
			UpdateChunkletCollider = null;
			PlayersArrowAdded = null;
			_threadController.Clear(TaskType.EndFrame);
			_toolsService.TimeController.Tick -= TimeControllerOnTick;

			return new List<IReleasable>
				{
					_mapEntityPool,
					_droppableItemPool,
					_splashEntityPool
				};
		}

		/// <summary>
		/// Acts only while the local player is dead and the update concerns the recorded killer.
		/// The killer position is always copied; the killer id is reset to 0 when the killer itself
		/// is dead.
		/// </summary>
		private void EnemyPoolOnKillerDataUpdated(long id, Vector3i killerPosition, bool isKillerDead)
		{
			if (!_playerController.IsAlive)
			{
				if (id == _playerController.KillerId)
				{
					if (isKillerDead)
					{
						_playerController.KillerId = 0;
					}

					_playerController.KillerPosition = killerPosition;
				}
			}
		}

		/// <summary>
		/// Only a friend who is currently a visible enemy is updated. Friendship status is asked
		/// from the service again, while online state and skin come from the event. The log message
		/// is built in a lambda.
		/// </summary>
		private void FriendshipServiceOnFriendUpdated(pFriend pFriend, bool notify)
		{
			IEnemyView enemyView;
			if (Enemies.TryGetValue(pFriend.user.id, out enemyView))
			{
				EnemyInfo enemyInfo = enemyView.Enemy.Info;
				enemyInfo.FriendshipStatus = _friendshipService.GetFriendshipStatus(pFriend.user.id);
				enemyInfo.IsOnline = pFriend.user.status == pUserStatus.ONLINE;
				enemyInfo.SkinId = pFriend.user.skin;
				enemyView.UpdateColorStatus();
				SLogger.Log(SLogger.LogComponents.Friendship,
							() =>
							string.Format("FriendshipServiceOnFriendUpdated [id: {0}, nickname: {1} skin: {2}, is online: {3}]",
										  enemyInfo.Id,
										  enemyInfo.Name,
										  enemyInfo.SkinId,
										  enemyInfo.IsOnline));
			}
		}

		/// <summary>
		/// A full list refresh recomputes friendship status for every visible enemy; online state
		/// and skin are left as they are.
		/// </summary>
		private void FriendshipServiceOnUpdated()
		{
			foreach (KeyValuePair<long, IEnemyView> enemy in Enemies)
			{
				EnemyInfo enemyInfo = enemy.Value.Enemy.Info;
				enemyInfo.FriendshipStatus = _friendshipService.GetFriendshipStatus(enemyInfo.Id);
				enemy.Value.UpdateColorStatus();
			}
		}

		private void IronGolemOnHit()
		{
			// Upward impulse along (0, 1, 0) with strength 5.
			_playerController.SetEntityImpulse(new Vector3(0f, 1f, 0f), 5f);
		}

		/// <summary>
		/// The local-player branch does not return, so the same id is then checked as an enemy
		/// (stop aiming, bow sound, return) and otherwise as a skeleton mob whose aiming animation
		/// is stopped.
		/// </summary>
		private void MapEntityPoolOnArrowAdded(long shooterId)
		{
			if (_playerController.Id == shooterId)
			{
				OnPlayersArrowAdded();
			}

			if (Enemies.ContainsKey(shooterId))
			{
				_enemyPool.MakeAction(shooterId, ActionType.StopAiming);
				_enemyPool.PlaySoundOnEnemy(shooterId, _audio.BowShot, _options.SoundVolume);
				return;
			}

			IMapEntityView mapEntityView;
			if (MapEntities.TryGetValue(shooterId, out mapEntityView))
			{
				var skeletonMobView = mapEntityView as ISkeletonMobView;
				if (skeletonMobView != null)
				{
					skeletonMobView.StopAimingAnimation();
				}
			}
		}

		/// <summary>
		/// Both the map-entity pool and the splash pool route here, so CheckIntersection
		/// subscribers receive throwables from either pool.
		/// </summary>
		private void MapEntityPoolOnCheckIntersection(long throwableEntityId, long shooterId, Ray ray, float distance)
		{
			OnCheckIntersection(throwableEntityId, shooterId, ray, distance);
		}

		/// <summary>
		/// Only sheep, pigs, cows and chickens are added to the corpse list by MobTakeDamage, so
		/// removal is attempted only for those types. Non-mob map entities are ignored.
		/// </summary>
		private void MapEntityPoolOnEntityRemoved(IMapEntityView mapEntityView)
		{
			var mobView = mapEntityView as IMobEntityView;
			if (mobView == null)
			{
				return;
			}

			MobType mobType = mobView.Mob.Type;
			if (mobType == MobType.Sheep || mobType == MobType.Pig || mobType == MobType.Cow || mobType == MobType.Chicken)
			{
				RemoveMobFromCorpseList(mobView);
			}
		}

		/// <summary>
		/// Only enemy throwers get the throw sound; snowballs from other shooters are silent here.
		/// </summary>
		private void MapEntityPoolOnSnowballAdded(long shooterId)
		{
			IEnemyView enemyView;
			if (Enemies.TryGetValue(shooterId, out enemyView))
			{
				enemyView.PlaySound(_audio.Throw, _options.SoundVolume);
			}
		}

		private void OnDroppableItemAdded()
		{
			Action handler = DroppableItemAdded;

			if (handler != null)
			{
				handler();
			}
		}

		/// <summary>
		/// Work runs only when the player changed block: the observer position is refreshed,
		/// shadows are updated on the enemy, droppable and map-entity pools, and the droppable
		/// animation check runs only when the chunk also changed.
		/// </summary>
		protected virtual void PlayerControllerOnTransformChanged(PlayerMove move)
		{
			if (!move.ChangedBlock)
			{
				return;
			}

			UpdateObserverPosition(_playerController.Position);
			_enemyPool.UpdateShadows();
			_droppableItemPool.UpdateShadows();
			_mapEntityPool.UpdateShadows();

			if (_playerChunkPosition != _playerController.ChunkPosition)
			{
				_playerChunkPosition = _playerController.ChunkPosition;
				_droppableItemPool.CheckAnimationDroppableItems();
			}
		}

		/// <summary>
		/// When the enemy pool reports that the action was not applied, nothing else happens;
		/// StartAiming is the only action that gets a sound here, the bow pull.
		/// </summary>
		private void ProcessEventServiceOnEnemyActioned(long id, ActionType actionType)
		{
			if (!_enemyPool.MakeAction(id, actionType))
			{
				return;
			}

			if (actionType == ActionType.StartAiming)
			{
				_enemyPool.PlaySoundOnEnemy(id, _audio.PullingBow, _options.SoundVolume);
			}
		}

		private void ProcessEventServiceOnEnemyMoved(PlayerMoveEvent playerMoveEvent)
		{
			_enemyPool.MoveEntity(playerMoveEvent);
		}

		/// <summary>
		/// If the removed enemy was the local player's killer, the killer id and position are reset
		/// to 0 and Vector3i.Zero.
		/// </summary>
		private void ProcessEventServiceOnEnemyRemoved(long id)
		{
			_enemyPool.RemoveEntity(id);

			if (_playerController.KillerId == id)
			{
				_playerController.KillerId = 0;
				_playerController.KillerPosition = Vector3i.Zero;
			}
		}

		/// <summary>
		/// Acts as an upsert: a known enemy is updated, and an unknown one is handled as a join.
		/// </summary>
		private void ProcessEventServiceOnEnemyUpdated(pPlayer player)
		{
			if (Enemies.ContainsKey(player.user.id))
			{
				_enemyPool.UpdateEnemy(player);
				return;
			}

			ProcessEventServiceOnEnemyJoined(player);
		}

		/// <summary>
		/// A mob striker plays its attack animation and sound first, whatever the target is. The
		/// target is then resolved: the local player, a negative id among map entities (a mob), or
		/// a positive id among enemies.
		/// </summary>
		private void ProcessEventServiceOnEntityDamaged(long targetId, long strikerId, bool isFatal, pDamageType damageType)
		{
			IMapEntityView mapEntityView;
			if (MapEntities.TryGetValue(strikerId, out mapEntityView))
			{
				var mobView = mapEntityView as IMobEntityView;
				if (mobView != null)
				{
					mobView.AttackAnimation();
					_audioController.PlayAttack(mobView.Mob.Type, mobView.Mob.Position);
				}
			}

			if (targetId == _playerController.Id)
			{
				PlayerTakeDamage(strikerId, isFatal, damageType);
			}
			else
			{
				IMapEntityView entityView;
				// A non-mob map entity target still goes on to MobTakeDamage, which ignores the
				// null cast.
				if (targetId < 0 && MapEntities.TryGetValue(targetId, out entityView))
				{
					IEnemyView enemyView;
					if (Enemies.TryGetValue(strikerId, out enemyView))
					{
						enemyView.AttackAnimation();
					}

					MobTakeDamage(entityView as IMobEntityView, isFatal);
				}
				else
				{
					IEnemyView enemyView;
					// A target id of 0, or one found in neither collection, ends in the error log.
					if (targetId > 0 && Enemies.TryGetValue(targetId, out enemyView))
					{
						_enemyPool.TakeDamage(enemyView, strikerId, isFatal);

						if (isFatal)
						{
							// A killer name is resolved only for HIT and SHOT; other damage types
							// report an empty name. A striker id found neither as a map entity nor
							// as an enemy is credited to the local player's name.
							var strikerName = string.Empty;
							if (damageType == pDamageType.HIT || damageType == pDamageType.SHOT)
							{
								IMapEntityView striker;
								if (MapEntities.TryGetValue(strikerId, out striker))
								{
									strikerName = striker.MapEntity.ToString();
								}
								else
								{
									IEnemyView strikerEnemyView;
									if (Enemies.TryGetValue(strikerId, out strikerEnemyView))
									{
										strikerName = strikerEnemyView.Enemy.Name;
									}
									else
									{
										strikerName = _playerController.Name;
									}
								}
							}

							OnEntityKilled(enemyView.Enemy.Name, enemyView.Enemy.Id, strikerName, damageType);
						}
					}
					else
					{
						SLogger.LogError(SLogger.LogComponents.Errors, "Entity with id: " + targetId + " not found");
					}
				}
			}
		}

		/// <summary>
		/// The pickup animation heads toward the picker: the local player, an enemy, or a map
		/// entity. If the picker is none of these, it falls back to the item's own position.
		/// </summary>
		private void ProcessEventServiceOnItemPickedUp(long id, long sourcePlayerId)
		{
			Vector3? sourcePos = null;

			if (sourcePlayerId == _playerController.Id)
			{
				sourcePos = _playerController.Position;
			}
			else
			{
				IEnemyView enemyView;
				if (Enemies.TryGetValue(sourcePlayerId, out enemyView))
				{
					sourcePos = enemyView.MapEntity.Position;
				}
				else
				{
					IMapEntityView mapEntityView;
					if (MapEntities.TryGetValue(sourcePlayerId, out mapEntityView))
					{
						sourcePos = mapEntityView.MapEntity.Position;
					}
				}
			}

			// An id may be present in both pools, so both are checked and both may pick it up.
			if (DroppableItems.ContainsKey(id))
			{
				_droppableItemPool.PickUpItem(id, sourcePos ?? DroppableItems[id].MapEntity.Position);
			}

			if (MapEntities.ContainsKey(id))
			{
				_mapEntityPool.PickUpItem(id, sourcePos ?? MapEntities[id].MapEntity.Position);
			}
		}

		/// <summary>
		/// A removed fishing hook owned by the local player resets the player's cast through
		/// CastHook(false). Removal is then attempted on all three pools, whichever of them holds
		/// the id.
		/// </summary>
		private void ProcessEventServiceOnMapEntityRemoved(long id)
		{
			IMapEntityView mapEntityView;
			if (MapEntities.TryGetValue(id, out mapEntityView))
			{
				IFishingHookEntityView fishingHook;
				var fishingHookView = mapEntityView as IFishingHookEntityView;
				fishingHook = fishingHookView;
				if (fishingHookView != null && fishingHook.OwnerId == _playerController.Id)
				{
					_playerController.CastHook(false);
				}
			}

			_mapEntityPool.RemoveEntity(id);
			_droppableItemPool.RemoveEntity(id);
			_splashEntityPool.RemoveEntity(id);
		}

		/// <summary>
		/// Events whose chunk position the map rejects are dropped. Routing order: splash type or a
		/// known splash id goes to the splash pool, an item_entity or a known droppable id goes to
		/// the droppable pool, and anything else goes to the map-entity pool. The known-id checks
		/// keep later updates for an existing entity in the same pool even when the update lacks
		/// the type marker.
		/// </summary>
		protected virtual void ProcessEventServiceOnMapEntityUpdated(MapEntityUpdatedEvent @event)
		{
			if (!_map.IsCorrectChunkPosition(@event.ProtoEvent.entity.position.chunk_position))
			{
				return;
			}

			long entityId = @event.ProtoEvent.entity.entity_id;

			if (@event.ProtoEvent.entity.type == pMapEntityType.SPLASH_POTION || SplashEntities.ContainsKey(entityId))
			{
				_splashEntityPool.ProcessMapEntityUpdatedEvent(@event);
				return;
			}

			if (@event.ProtoEvent.entity.item_entity != null || DroppableItems.ContainsKey(entityId))
			{
				_droppableItemPool.ProcessMapEntityUpdatedEvent(@event);
				return;
			}

			_mapEntityPool.ProcessMapEntityUpdatedEvent(@event);
		}

		/// <summary>
		/// Bounds.Expand grows the total size, so each side moves by half the amount. The enemy box
		/// gains 0.1 on each side in x and z only, so a 0.6 wide box becomes 0.8. The mob box also
		/// grows vertically.
		/// </summary>
		private void TimeControllerOnTick()
		{
			Bounds enemyBoundingBox = _playerController.BoundingBox;
			enemyBoundingBox.Expand(new Vector3(0.2f, 0f, 0.2f));

			Bounds mobBoundingBox = _playerController.BoundingBox;
			mobBoundingBox.Expand(new Vector3(0.2f, 0.2f, 0.2f));

			List<IEntity> entities = _collisionEnemyService.GetEntitiesWithinAABB(typeof (IEnemyView), enemyBoundingBox,
																				  _enemyPool.EntitiesInChunklets);

			// Mob hits are appended to the enemy hits, so one list holds both kinds; null entries
			// are skipped below.
			entities.AddRange(_collisionMapEntityService.GetEntitiesWithinAABB(typeof (IMobEntityView), mobBoundingBox,
																			   _mapEntityPool.EntitiesInChunklets));
			for (int i = 0; i < entities.Count; i++)
			{
				IEntity entity = entities[i];

				if (entity != null)
				{
					_playerController.CollideWithEntity(entity);
				}
			}
		}

		/// <summary>
		/// The key is the chunklet containing the block directly below the mob. A collider event
		/// fires only when a chunklet gets its first corpse; later corpses there are appended, and
		/// duplicates are ignored.
		/// </summary>
		private void AddMobToCorpseList(IMobEntityView mobView)
		{
			Vector3i position = Chunklet.ToChunkletPosition(mobView.Mob.Position3I + Vector3i.Down);

			List<IMobEntityView> corpse;
			if (_corpseInChunklets.TryGetValue(position, out corpse))
			{
				if (!corpse.Contains(mobView))
					corpse.Add(mobView);
			}
			else
			{
				_corpseInChunklets.Add(position, new List<IMobEntityView> { mobView });
				OnUpdateChunkletCollider(position, true);
			}
		}

		private void HitPlayer(string striker, Vector3 enemyPos, bool isFatal, bool showDamage)
		{
			// The camera twitches before PlayerHit subscribers are notified.
			_playerController.TwitchCamera();
			OnPlayerHit(striker, enemyPos, isFatal, showDamage);
		}

		/// <summary>
		/// A null view, meaning the target was not a mob, is ignored. The block light at the mob's
		/// position tints the damage effect. A fatal hit kills the mob, plays a death sound and
		/// records sheep, pig, cow and chicken corpses. A non-fatal hit plays the scared sound.
		/// </summary>
		private void MobTakeDamage(IMobEntityView mobView, bool isFatal)
		{
			if (mobView == null)
			{
				return;
			}

			Color32 color = _environmentController.GetBlockLight(mobView.MapEntity.Position3I);

			MobType mobType = mobView.Mob.Type;
			Vector3 position = mobView.Mob.Position;

			mobView.VisualizeDamage(color);
			if (isFatal)
			{
				mobView.Die();
				_audioController.PlayRandomDie(mobType, position);

				if (mobType == MobType.Sheep || mobType == MobType.Pig || mobType == MobType.Cow || mobType == MobType.Chicken)
				{
					AddMobToCorpseList(mobView);
				}
			}
			else
			{
				_audioController.MobScared(mobType, position);
			}
		}

		private void OnCheckIntersection(long throwableEntityId, long shooterId, Ray ray, float distance)
		{
			Action<long, long, Ray, float> handler = CheckIntersection;

			if (handler != null)
			{
				handler(throwableEntityId, shooterId, ray, distance);
			}
		}

		private void OnEntityKilled(string name, long enemyId, string strikerName, pDamageType damageType)
		{
			Action<string, long, string, pDamageType> handler = EntityKilled;

			if (handler != null)
			{
				handler(name, enemyId, strikerName, damageType);
			}
		}

		private void OnPlayerHit(string striker, Vector3 enemyPos, bool isFatal, bool showDamage)
		{
			Action<string, Vector3, bool, bool> handler = PlayerHit;

			if (handler != null)
			{
				handler(striker, enemyPos, isFatal, showDamage);
			}
		}

		private void OnPlayersArrowAdded()
		{
			PlayersArrowAdded?.Invoke();
		}

		private void OnUpdateChunkletCollider(Vector3i chunkletPosition, bool activateCollider)
		{
			Action<Vector3i, bool> handler = UpdateChunkletCollider;

			if (handler != null)
			{
				handler(chunkletPosition, activateCollider);
			}
		}

		/// <summary>
		/// On a fatal hit the damage type, killer id and dying sound are set before the striker is
		/// looked up, so they apply whatever struck the player.
		/// </summary>
		private void PlayerTakeDamage(long strikerId, bool isFatal, pDamageType damageType)
		{
			IEnemyView enemyView;
			if (isFatal)
			{
				_playerController.LethalDamageType = damageType;
				_playerController.KillerId = strikerId;
				_audioController.PlayEnemyDying(_playerController.Position);
			}

			if (Enemies.TryGetValue(strikerId, out enemyView))
			{
				enemyView.AttackAnimation();

				if (isFatal)
				{
					_playerController.KillerPosition = enemyView.MapEntity.Position3I;
				}

				// The position is captured before the delay, so the hit reports where the enemy
				// stood when the damage arrived.
				Vector3 enemyPos = enemyView.Enemy.Position;

				_delayedStartLauncher.PerformAction(
					() => HitPlayer(enemyView.Enemy.Name, enemyPos, isFatal, true), DamageVisualizationDelayInMilliseconds);
			}
			else
			{
				IMapEntityView mapEntityView;
				if (MapEntities.TryGetValue(strikerId, out mapEntityView))
				{
					// A non-fatal iron golem hit attaches IronGolemOnHit to the golem's Hit event,
					// which later pushes the player upward.
					var ironGolem = mapEntityView as IronGolemMobView;
					if (ironGolem != null && !isFatal)
					{
						ironGolem.Hit += IronGolemOnHit;
					}

					Vector3 enemyPos = mapEntityView.MapEntity.Position;

					_delayedStartLauncher.PerformAction(
						() => HitPlayer(string.Empty, enemyPos, isFatal, true), DamageVisualizationDelayInMilliseconds);
				}
				else
				{
					// A striker found in neither collection gets an immediate hit with no
					// position, and the damage is shown unless ShowDamage rejects the damage type.
					HitPlayer(string.Empty, Vector3.zero, isFatal, ShowDamage(damageType));
				}
			}
		}

		/// <summary>
		/// A join for an id that is already present first goes through full removal, which also
		/// clears killer data if that enemy was the killer.
		/// </summary>
		private void ProcessEventServiceOnEnemyJoined(pPlayer player)
		{
			if (Enemies.ContainsKey(player.user.id))
			{
				ProcessEventServiceOnEnemyRemoved(player.user.id);
			}

			_enemyPool.AddEnemy(player, _options.EnableShadowProjector, _friendshipService.GetFriendshipStatus(player.user.id));
		}

		/// <summary>
		/// Uses the same key calculation as AddMobToCorpseList; the collider event fires with false
		/// only when the chunklet's last corpse is removed.
		/// </summary>
		private void RemoveMobFromCorpseList(IMobEntityView mobView)
		{
			Vector3i position = Chunklet.ToChunkletPosition(mobView.Mob.Position3I + Vector3i.Down);
			List<IMobEntityView> corpse;
			if (_corpseInChunklets.TryGetValue(position, out corpse))
			{
				corpse.Remove(mobView);
				if (corpse.Count <= 0)
				{
					_corpseInChunklets.Remove(position);
					OnUpdateChunkletCollider(position, false);
				}
			}
		}

		/// <summary>
		/// Starvation and in-wall damage are the only types that hide the damage display; this is
		/// used only when the striker was not found.
		/// </summary>
		private static bool ShowDamage(pDamageType damageType)
		{
			return damageType != pDamageType.STARVE && damageType != pDamageType.IN_WALL;
		}

		/// <summary>
		/// Attaches every pool, network, player and friendship handler; called once at the end of
		/// Initialize.
		/// </summary>
		private void Subscribe()
		{
			_droppableItemPool.DroppableItemAdded += OnDroppableItemAdded;
			_processEventService.EntityDamaged += ProcessEventServiceOnEntityDamaged;
			_mapEntityPool.ArrowAdded += MapEntityPoolOnArrowAdded;
			_mapEntityPool.CheckIntersection += MapEntityPoolOnCheckIntersection;
			_mapEntityPool.SnowballAdded += MapEntityPoolOnSnowballAdded;
			_mapEntityPool.EntityRemoved += MapEntityPoolOnEntityRemoved;
			_enemyPool.KillerDataUpdated += EnemyPoolOnKillerDataUpdated;
			_splashEntityPool.CheckIntersection += MapEntityPoolOnCheckIntersection;
			_playerController.TransformChanged += PlayerControllerOnTransformChanged;
			_processEventService.EnemyRemoved += ProcessEventServiceOnEnemyRemoved;
			_processEventService.EnemyMoved += ProcessEventServiceOnEnemyMoved;
			_processEventService.EnemyActioned += ProcessEventServiceOnEnemyActioned;
			_processEventService.EnemyUpdated += ProcessEventServiceOnEnemyUpdated;
			_processEventService.MapEntityUpdated += ProcessEventServiceOnMapEntityUpdated;
			_processEventService.ItemPickedUp += ProcessEventServiceOnItemPickedUp;
			_friendshipService.FriendListUpdated += FriendshipServiceOnUpdated;
			_friendshipService.FriendUpdated += FriendshipServiceOnFriendUpdated;
			_processEventService.MapEntityRemoved += ProcessEventServiceOnMapEntityRemoved;
		}

		private void Unsubscribe()
		{
			_droppableItemPool.DroppableItemAdded -= OnDroppableItemAdded;
			_processEventService.EntityDamaged -= ProcessEventServiceOnEntityDamaged;
			_enemyPool.KillerDataUpdated -= EnemyPoolOnKillerDataUpdated;
			_mapEntityPool.EntityRemoved -= MapEntityPoolOnEntityRemoved;
			_splashEntityPool.CheckIntersection -= MapEntityPoolOnCheckIntersection;
			_playerController.TransformChanged -= PlayerControllerOnTransformChanged;
			_processEventService.EnemyRemoved -= ProcessEventServiceOnEnemyRemoved;
			_processEventService.EnemyMoved -= ProcessEventServiceOnEnemyMoved;
			_processEventService.EnemyActioned -= ProcessEventServiceOnEnemyActioned;
			_processEventService.EnemyUpdated -= ProcessEventServiceOnEnemyUpdated;
			_processEventService.MapEntityUpdated -= ProcessEventServiceOnMapEntityUpdated;
			_processEventService.ItemPickedUp -= ProcessEventServiceOnItemPickedUp;
			_friendshipService.FriendListUpdated -= FriendshipServiceOnUpdated;
			_friendshipService.FriendUpdated -= FriendshipServiceOnFriendUpdated;
			_processEventService.MapEntityRemoved -= ProcessEventServiceOnMapEntityRemoved;
		}

		/// <summary>
		/// All four pools receive the same observer position.
		/// </summary>
		private void UpdateObserverPosition(Vector3 position)
		{
			_enemyPool.SetObserverPosition(position);
			_mapEntityPool.SetObserverPosition(position);
			_droppableItemPool.SetObserverPosition(position);
			_splashEntityPool.SetObserverPosition(position);
		}
	}
}
