/*
 * Runs the single-player fishing cycle as a small state machine driven by repeated calls to
 * UpdateFishingRodState. The first call casts a hook entity and subscribes to player and hook
 * events. Touching water starts a random wait timer, after which SetBite raises a bite for a few
 * seconds and then starts a new wait. A later call either catches an item, loses the hook, or
 * reels it in. System.Timers callbacks are moved onto the main thread, and every exit path goes
 * through RemoveFishingHook, which disposes the timer and unsubscribes the events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Timers;
using Planet.Controller;
using Planet.Controller.Environment;
using Planet.Enums;
using Planet.Enums.Thread;
using Planet.Model.Map;
using Planet.Model.Map.Item;
using Planet.Model.Network.Protobuf.Event;
using Planet.Model.Singleplayer.Entity;
using Planet.Model.Singleplayer.Entity.Player;
using Planet.Service.Collision;
using Planet.Service.Network;
using Planet.Service.Singleplayer.Physics;
using Planet.Service.Tools;
using Planet.Tools;
using Planet.Tools.Extensions;
using Planet.Tools.Map;
using protocol;
using UnityEngine;
using Zenjector.Interface;

namespace Planet.Service.Singleplayer
{
    public class FishingService : IFishingService, IReleasable
    {
        /// <summary>
        /// Seconds a bite stays active before the next wait begins.
        /// </summary>
        private const int BiteDuration = 4;
        private const float ItemNearPlayerVelocity = 0.5f;
        private const float ItemVelocity = 2.5f;
        private const int MaxBiteWaitTime = 45;
        /// <summary>
        /// Distance in world units beyond which the player's movement removes the hook.
        /// </summary>
        private const int MaxFishingHookDistance = 33;
        /// <summary>
        /// MinBiteWaitTime and MaxBiteWaitTime are passed as ints to Random.Range, so waits are
        /// whole seconds from 5 to 44.
        /// </summary>
        private const int MinBiteWaitTime = 5;

        /// <summary>
        /// Item ids rolled in the rarest branch of GetRandomItem.
        /// </summary>
        private readonly short[] _treasure = {261, 346, 111};

        /// <summary>
        /// Junk item ids paired with their relative weights for GetIndexByWeight.
        /// </summary>
        private readonly KeyValuePair<short, float>[] _junk =
        {
            new KeyValuePair<short, float>(281, 12),
            new KeyValuePair<short, float>(346, 2.4f),
            new KeyValuePair<short, float>(334, 12),
            new KeyValuePair<short, float>(301, 12),
            new KeyValuePair<short, float>(367, 12),
            new KeyValuePair<short, float>(280, 6),
            new KeyValuePair<short, float>(287, 6),
            new KeyValuePair<short, float>(374, 12),
            new KeyValuePair<short, float>(352, 12),
            new KeyValuePair<short, float>(131, 12)
        };

        private readonly IEntityPhysicsService _entityPhysicsService;
        private readonly IItemStackFactory _itemStackFactory;
        private readonly IMap _map;
        private readonly IProcessEventService _processEventService;
        private readonly ISingleplayerPlayerHolder _singleplayerPlayerHolder;
        private readonly IThreadController _threadController;
        private readonly IToolsService _toolsService;
        private readonly IWeatherController _weatherController;
        /// <summary>
        /// The last caught item while it is still flying toward the player. It is polled every tick
        /// by CheckItemPlayerCollision.
        /// </summary>
        private ISingleplayerDroppableItem _catchItem;
        private IFishingHook _fishingHookEntity;
        private ISurvivalSingleplayerPlayer _singleplayerPlayer;
        /// <summary>
        /// At most one timer is pending at a time. CreateTimer and RemoveFishingHook dispose the
        /// previous one.
        /// </summary>
        private System.Timers.Timer _timer;
        private readonly ISingleplayerCollisionEntityService _collisionEntityService;

        public FishingService(IEntityPhysicsService entityPhysicsService,
            ISingleplayerPlayerHolder singleplayerPlayerHolder, IItemStackFactory itemStackFactory,
            IToolsService toolsService, IProcessEventService processEventService, IThreadController threadController,
            IMap map, IWeatherController weatherController, ISingleplayerCollisionEntityService collisionEntityService)
        {
            _entityPhysicsService = entityPhysicsService;
            _itemStackFactory = itemStackFactory;
            _toolsService = toolsService;
            _processEventService = processEventService;
            _threadController = threadController;
            _map = map;
            _weatherController = weatherController;
            _collisionEntityService = collisionEntityService;

            _singleplayerPlayerHolder = singleplayerPlayerHolder;
        }

        /// <summary>
        /// The order matters. With no hook, the call casts. A hook stuck out of water costs 2
        /// durability and is lost. During a bite, the call catches an item. Otherwise it just reels
        /// the hook in.
        /// </summary>
        public void UpdateFishingRodState(Vector3 position, Vector3 velocity, Vector2 rotation)
        {
            if (_fishingHookEntity == null)
            {
                CastFishingHook(position, velocity, rotation);
                return;
            }

            if (_fishingHookEntity.MovingProjectileEntityComponent.IsStuck && !_fishingHookEntity.IsInWater)
            {
                DamageFishingRod(2);
                RemoveFishingHook();
                return;
            }

            if (_fishingHookEntity.IsBite)
            {
                CatchItem();
                return;
            }

            RemoveFishingHook();
        }

        /// <summary>
        /// Disposes any pending bite timer so no callback fires after release.
        /// </summary>
        public IList<IReleasable> Release()
        {
            if (_timer != null) _timer.Dispose();

            _timer = null;
            return null;
        }

        /// <summary>
        /// Subscribed to the tick only after a catch. The player's box is widened by the pick-up
        /// radius to decide when the item has arrived.
        /// </summary>
        private void CheckItemPlayerCollision()
        {
            var playerBoundingBox = _singleplayerPlayer.BoundingBox;

            playerBoundingBox.Expand(_toolsService.SetupProtocolSettings.PickUpRadius);

            var entities = _collisionEntityService.GetEntitiesWithinAABB(typeof(ISingleplayerDroppableItem),
                playerBoundingBox, _entityPhysicsService.EntityChunkList);

            // Once the item slows below 0.6 the tracking stops. The item stays in the world as an
            // ordinary drop.
            if (_catchItem.Motion.magnitude < 0.6f)
            {
                _toolsService.TimeController.Tick -= CheckItemPlayerCollision;
                _catchItem = null;
            }

            if (entities.Count == 0) return;

            for (var entityIndex = 0; entityIndex < entities.Count; entityIndex++)
                if (entities[entityIndex] == _catchItem)
                {
                    // When the item enters the widened box it is snapped onto the player and
                    // slowed to 0.5, presumably so normal pick-up collects it.
                    _catchItem.Position = _singleplayerPlayer.Position;
                    _catchItem.Motion = _catchItem.Motion.normalized * ItemNearPlayerVelocity;

                    return;
                }
        }

        private void OnHotbarChanged(int[] items)
        {
            // Switching the held item to anything whose id is not 346 removes the hook.
            if (_singleplayerPlayer.SingleplayerInventory.CurrentItem.Item.Id != 346) RemoveFishingHook();
        }

        private void OnPlayerDamaged(long? id, pDamageType type)
        {
            // Only death removes the hook. Non-fatal damage leaves it in place.
            if (_singleplayerPlayer.IsAlive) return;

            RemoveFishingHook();
        }

        private void OnPlayerPositionChanged(long id, Vector3 prevPosition, Vector3 currentPosition, float yaw,
            float pitch)
        {
            if (Vector3.Distance(currentPosition, _fishingHookEntity.Position) > MaxFishingHookDistance)
                RemoveFishingHook();
        }

        /// <summary>
        /// Disposes the timer first, even when there is no hook, so a pending bite callback cannot
        /// run after removal.
        /// </summary>
        private void RemoveFishingHook()
        {
            if (_timer != null)
            {
                _timer.Dispose();
                _timer = null;
            }

            if (_fishingHookEntity == null) return;
            _fishingHookEntity.Grounded -= FishingHookEntityOnGrounded;
            _singleplayerPlayer.TransformChanged -= OnPlayerPositionChanged;
            _singleplayerPlayer.SingleplayerInventory.InventoryController.HotbarChanged -= OnHotbarChanged;
            _singleplayerPlayer.DamagePlayer -= OnPlayerDamaged;
            _singleplayerPlayer.Respawned -= RemoveFishingHook;

            _entityPhysicsService.RemoveEntity(_fishingHookEntity.Id);
            _fishingHookEntity = null;
        }

        private void FishingHookEntityOnGrounded(long id) => StartBiteWaiting();

        /// <summary>
        /// WaterTouched is unsubscribed so only the first contact starts a wait. Later waits come
        /// from SetBite(false).
        /// </summary>
        private void StartBiteWaiting()
        {
            if (_fishingHookEntity == null) return;

            _fishingHookEntity.WaterTouched -= StartBiteWaiting;
            var time = GetWaitTime();
            CreateTimer(() => { SetBite(true); }, time);
        }

        private void CastFishingHook(Vector3 position, Vector3 velocity, Vector2 rotation)
        {
            // The player is read from the holder on the first cast and reused after that.
            _singleplayerPlayer = _singleplayerPlayer ?? (ISurvivalSingleplayerPlayer) _singleplayerPlayerHolder.Player;
            _fishingHookEntity =
                _entityPhysicsService.CreateThrowingEntity(EntityType.FishingHook, position, velocity, rotation.y,
                    rotation.x, _singleplayerPlayer.Id) as IFishingHook;

            // Each subscription here is undone in RemoveFishingHook, and each cast must be paired
            // with one removal to avoid duplicate handlers.
            _fishingHookEntity.WaterTouched += StartBiteWaiting;
            _singleplayerPlayer.TransformChanged += OnPlayerPositionChanged;
            _singleplayerPlayer.SingleplayerInventory.InventoryController.HotbarChanged += OnHotbarChanged;
            _singleplayerPlayer.DamagePlayer += OnPlayerDamaged;
            _singleplayerPlayer.Respawned += RemoveFishingHook;
        }

        private void CatchItem()
        {
            // The position is read before RemoveFishingHook clears the hook reference.
            var position = _fishingHookEntity.Position;
            RemoveFishingHook();
            DamageFishingRod();
            var itemStack = GetRandomItem();
            _catchItem = _entityPhysicsService.CreateDroppableItem(itemStack, position);
            // Aims the item at the player plus one unit up for an arc, normalised and scaled to
            // 2.5.
            var velocityDirection = (_singleplayerPlayer.Position - position + Vector3.up).normalized;
            _catchItem.AddVelocity(velocityDirection * ItemVelocity);
            // Unsubscribing first keeps a second catch from adding a duplicate tick handler.
            _toolsService.TimeController.Tick -= CheckItemPlayerCollision;
            _toolsService.TimeController.Tick += CheckItemPlayerCollision;
        }

        private void CreateTimer(Action action, float seconds)
        {
            
            if (_timer != null) _timer.Dispose();
            _timer = new System.Timers.Timer(seconds * 1000);
            // Elapsed runs on a thread-pool thread, so the action is queued for the main thread
            // before it touches game state.
            _timer.Elapsed += (s, a) => { _threadController.AddTaskToMainThread(action); };
            _timer.Start();
        }

        private void DamageFishingRod(short damage = 1)
        {
            var inventory = _singleplayerPlayer.SingleplayerInventory;
            var item = inventory.CurrentItem;
            item.DamageItem(damage);
            // A rod that breaks removes the hook. The inventory event still reports the slot, with
            // the removal flag.
            if (item.NeedToRemove) RemoveFishingHook();

            _processEventService.ProcessInventoryUpdatedEvent(new[] {inventory.CurrentInventorySlot}.ToList(),
                new[] {EventServiceFactory.CreatePItemStack(item)}.ToList(), item.NeedToRemove);
        }

        private ItemStack GetRandomItem()
        {
            // Weights 85, 10 and 5 choose the branch: item 349 with metadata 0 to 3 from its own
            // weights, a weighted _junk entry, or a random _treasure id.
            var itemIndex = Planet.Tools.Tools.GetIndexByWeight(new float[] {85, 10, 5});
            switch (itemIndex)
            {
                case 0:
                    var fishIndex = Planet.Tools.Tools.GetIndexByWeight(new float[] {60, 25, 2, 13});
                    return _itemStackFactory.CreateItemStack(349, 1, fishIndex);
                case 1:
                    var junkIndex =
                        Planet.Tools.Tools.GetIndexByWeight(_junk.Select(k => k.Value).ToArray());
                    return _itemStackFactory.CreateItemStack(_junk[junkIndex].Key, 1);
                case 2:
                    return _itemStackFactory.CreateItemStack(Planet.Tools.Tools.GetRandomItem(_treasure), 1);
                default:
                    return null;
            }
        }

        private float GetWaitTime()
        {
            // The roll is then adjusted. For example, 20 seconds becomes 40 with no sky light
            // above the hook, and 40 * 0.8 = 32 during thunder.
            float time = UnityEngine.Random.Range(MinBiteWaitTime, MaxBiteWaitTime);
            if (_map.GetBlockData(_fishingHookEntity.Position3I + Vector3i.Up).SkyLight == 0) time *= 2;

            var weatherType = _weatherController.CurrentWeatherState;
            if (weatherType == pWeatherState.THUNDER) time *= 0.8f;
            return time;
        }

        /// <summary>
        /// Each active phase schedules its own end after BiteDuration, and each end starts a new
        /// wait, so bites repeat until the hook is removed.
        /// </summary>
        private void SetBite(bool active)
        {
            if (_fishingHookEntity == null) return;

            if (active)
                CreateTimer(() => { SetBite(false); }, BiteDuration);
            else
                StartBiteWaiting();

            _fishingHookEntity.IsBite = active;
            var localPosition = Chunk.ToLocalPosition(_fishingHookEntity.ChunkPosition, _fishingHookEntity.Position);
            var mapEntityUpdatedEvent = EventServiceFactory.CreateMapEntityUpdatedEvent(_fishingHookEntity.Id,
                _fishingHookEntity.EntityType.ToPType(), _fishingHookEntity.ChunkPosition, localPosition, 0, 0, false);

            EventServiceFactory.SpecifyProjectileEntity(mapEntityUpdatedEvent, _fishingHookEntity);

            // The bite state is sent to listeners as entity metadata, 1 while biting and 0
            // otherwise.
            mapEntityUpdatedEvent.ProtoEvent.entity.metadata = active ? 1 : 0;

            _processEventService.ProcessMapEntityUpdatedEvent(mapEntityUpdatedEvent);
        }
    }
}
