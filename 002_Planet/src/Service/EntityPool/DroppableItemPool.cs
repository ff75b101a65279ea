/*
 * Keeps the client's droppable item views and decides when each one may be picked up, moved or
 * released. When an item update names the local player as its source, the item's id goes into a
 * lock set, and a timer removes it again on the main thread after a delay. Picking up or removing
 * an item first takes it out of the base pool's lookups. An item that is still flying is handed
 * back to the entity factory only when its movement completes. Adding an item raises an event
 * after the base pool has registered it.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using Planet.Controller;
using Planet.Controller.Entity;
using Planet.Controller.Environment;
using Planet.Enums;
using Planet.Model.Map;
using Planet.Model.Network.Multiplayer;
using Planet.Model.Network.Protobuf.Event;
using Planet.Service.Tools;
using Planet.Tools;
using Planet.Tools.Extensions;
using Planet.Tools.Map;
using Planet.View.Entity;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;
using Timer = System.Timers.Timer;

namespace Planet.Service.EntityPool
{
    public class DroppableItemPool : MapEntityPoolBase<IDroppableItemView>, IDroppableItemPool
    {
        public const string DroppableItemsHolderName = "Entities/DroppableItems";

        private readonly IPlayerController _playerController;
        private readonly IThreadController _threadController;
        private readonly IToolsService _toolsService;

        public DroppableItemPool([Specify(Path = "Scripts")] TestableGameObject obj, IPlayerController playerController,
            IEnvironmentController environmentController, IEntityFactory entityFactory, IThreadController threadController,
            IDelayedStartLauncher delayedStartLauncher, IToolsService toolsService)
            : base(obj, environmentController, entityFactory, delayedStartLauncher)
        {
            _playerController = playerController;
            _threadController = threadController;
            _toolsService = toolsService;

            DropItemsLockedForPickUp = new HashSet<long>();
        }

        public event Action DroppableItemAdded;

        /// <summary>
        /// Ids of items the local player just dropped; callers can check this set to refuse pickup
        /// until DelayedUnlockItemPickup removes the id.
        /// </summary>
        public HashSet<long> DropItemsLockedForPickUp { get; set; }

        protected override bool ShouldUpdateRotationOnMove { get { return false; } }

        public void CheckAnimationDroppableItems()
        {
            // Bounds around the player's current chunklet with extent 1; items in chunklets inside
            // it get their animation turned on and all others get it turned off.
            var maxDistanceToPlayerChunklet = new Bounds3i(_playerController.Position3I.ToChunkletPosition(), 1);

            foreach (var entityPair in EntitiesInChunklets)
            {
                var chunklet = entityPair.Key;
                var contains = maxDistanceToPlayerChunklet.Contains(chunklet);

                for (var i = 0; i < entityPair.Value.Count; i++)
                {
                    entityPair.Value[i].EnableAnimation(contains);
                }
            }
        }

        /// <summary>
        /// The interval is in milliseconds, as System.Timers.Timer reads it, so the default unlocks
        /// the item three seconds after the drop.
        /// </summary>
        public void DelayedUnlockItemPickup(long id, float dropItemUnlockInterval = 3000f)
        {
            var dropItemLockPickupSystemTimer = new Timer()
            {
                Interval = dropItemUnlockInterval
            };

            dropItemLockPickupSystemTimer.Elapsed += delegate
            {
                // Elapsed runs on a thread-pool thread, so the set change is queued to the main
                // thread; the timer repeats by default and is stopped inside that same task.
                _threadController.AddTaskToMainThread(() =>
                {
                    DropItemsLockedForPickUp.Remove(id);

                    dropItemLockPickupSystemTimer.Stop();
                }, true);
            };

            dropItemLockPickupSystemTimer.Start();
        }

        public void PickUpItem(long id, Vector3 sourcePlayerPosition)
        {
            // The lock is cleared before the lookup, so the id leaves the set even when the item
            // is no longer in the pool.
            DropItemsLockedForPickUp.Remove(id);

            var droppableItem = RemoveReferencesToMapEntity(id);

            if (droppableItem == null)
            {
                return;
            }

            // The view is released only once it has flown to the player, through
            // OnMovementCompleted.
            droppableItem.MovementCompleted += OnMovementCompleted;

            var move = new EntityMove(sourcePlayerPosition, Obj.Transform.Rotation.eulerAngles, _toolsService.TimeController.ServerTimeMilliseconds, 10);
            // The target is the picking player's position raised by half a unit.
            move.MapPosition.WorldPosition += Vector3.up / 2;

            // With entity renderers off the move is made instant, so the completion handler runs
            // without a visible flight.
            droppableItem.MoveTo(move.SetInstant(!EntityRenderersEnabled));
        }

        public override void RemoveEntity(long id)
        {
            var droppableItem = RemoveReferencesToMapEntity(id);

            if (droppableItem == null)
            {
                return;
            }

            DropItemsLockedForPickUp.Remove(id);

            // A moving item, such as one being picked up, is not released mid-flight; its release
            // waits for MovementCompleted.
            if (droppableItem.IsMoving)
            {
                droppableItem.MovementCompleted += OnMovementCompleted;
                return;
            }

            EntityFactory.Release(droppableItem);
        }

        public override void ProcessMapEntityUpdatedEvent([NotNull] MapEntityUpdatedEvent @event)
        {
            // A non-zero source id marks an item dropped by some entity; only drops by the local
            // player are locked.
            if (@event.ProtoEvent.source_entity_id != 0)
            {
                var id = @event.ProtoEvent.entity.entity_id;

                if (@event.ProtoEvent.source_entity_id == _playerController.Id)
                {
                    DropItemsLockedForPickUp.Add(id);

                    DelayedUnlockItemPickup(id);
                }
            }

            base.ProcessMapEntityUpdatedEvent(@event);
        }

        private void OnMovementCompleted(IEntityView entityView)
        {
            ((IDroppableItemView)entityView).MovementCompleted -= OnMovementCompleted;
            EntityFactory.Release((IMapEntityView)entityView);
        }

        protected override void MapEntityAdded(IDroppableItemView mapEntityView, protocol.pMapPosition mapPosition, protocol.pMapEntity mapEntity)
        {
            // The base call registers the view first, so subscribers to DroppableItemAdded already
            // see the new item in the pool.
            base.MapEntityAdded(mapEntityView, mapPosition, mapEntity);

            if (DroppableItemAdded != null)
            {
                DroppableItemAdded();
            }
        }
    }
}
