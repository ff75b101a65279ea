/*
 * Keeps the general map-entity views (mobs, arrows, projectiles, lightning, traders, named
 * entities) on top of the shared pool base. Server update events either move and refresh an
 * existing view or rebuild it through AddMapEntity. After each addition, MapEntityAdded raises the
 * arrow and snowball events, flashes the sky for lightning and wires projectile intersection
 * checks. It also keeps a set of nickname views in step with the pool. A second set holds arrow
 * ids that may not be picked up yet; the ids are released from it by a timer callback that runs on
 * the main thread.
 */
using System;
using System.Collections.Generic;
using System.Timers;
using Planet.Controller;
using Planet.Controller.Audio;
using Planet.Controller.Entity;
using Planet.Controller.Environment;
using Planet.Enums;
using Planet.Enums.Thread;
using Planet.Model;
using Planet.Model.Entity;
using Planet.Model.Map;
using Planet.Model.Map.Block.Material;
using Planet.Model.Network.Multiplayer;
using Planet.Model.Network.Protobuf.Event;
using Planet.Tools.Map;
using Planet.View.Entity;
using protocol;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;

namespace Planet.Service.EntityPool
{
    public class MapEntityPool : MapEntityPoolBase<IMapEntityView>, IMapEntityPool
    {
        public const string ArrowItemsHolderName = "Entities/ArrowItems";

        /// <summary>
        /// Delay before the sky colour is restored after a lightning strike.
        /// </summary>
        private const int BlinkDurationInMilliseconds = 10;
        public const string FallingBlocksHolderName = "Entities/FallingBlocks";

        public const string LightningEntitiesHolderName = "Entities/LightningEntities";

        public const string MobsHolderName = "Entities/Mobs";

        public const string NpcHolderName = "Entities/NPC";

        public const string ThrowableItemsHolderName = "Entities/ThrowableItems";

        public const string TNTItemsHolderName = "Entities/TNTs";

        /// <summary>
        /// Arrow ids blocked from pickup; they are removed either by PickUpItem or by the
        /// DelayedUnlockItemPickup timer.
        /// </summary>
        public HashSet<long> ArrowsLockedForPickUp { get; set; }

        public HashSet<IEntityNickname> EntityNames { get; private set; }

        private readonly IAudioController _audioController;

        private readonly IPlayerController _playerController;

        private readonly IThreadController _threadController;

        /// <summary>
        /// Sky colour saved before a lightning flash so the delayed callback can restore it.
        /// </summary>
        private Color32 _lastSkyColor;

        public MapEntityPool([Specify(Path = "Scripts")] TestableGameObject obj, IEnvironmentController environmentController, IEntityFactory entityFactory, IAudioController audioController, IDelayedStartLauncher delayedStartLauncher, 
            IPlayerController playerController, IThreadController threadController) : base(obj, environmentController, entityFactory, delayedStartLauncher)
        {
            _audioController = audioController;
            _playerController = playerController;
            _threadController = threadController;

            ArrowsLockedForPickUp = new HashSet<long>();
            EntityNames = new HashSet<IEntityNickname>();
        }

        public event Action<long> ArrowAdded;

        public event Action<long, long, Ray, float> CheckIntersection;

        public event Action<long> SnowballAdded;

        public override void RemoveEntity(long id)
        {
            // Unknown ids are ignored and the base removal is not called; known nickname views are
            // dropped from EntityNames first so the set does not keep removed views.
            if (EntitiesPool.TryGetValue(id, out var entityView))
            {
                if (entityView is IEntityNickname entityNickname) EntityNames.Remove(entityNickname);
                base.RemoveEntity(id);
            }
        }

        public void DelayedUnlockItemPickup(long id, float dropItemUnlockInterval)
        {
            // System.Timers.Timer interval is in milliseconds and throws for values of zero or
            // less; AutoReset is left at its default, so the timer can fire again until the
            // main-thread task stops it.
            Timer timer = new Timer {Interval = dropItemUnlockInterval};
            timer.Elapsed += (a, b) =>
            {
                // Elapsed runs on a thread-pool thread, so the HashSet change is queued onto the
                // main thread; removing an id twice has no effect if the timer fires again first.
                _threadController.AddTaskToMainThread(() =>
                {
                    ArrowsLockedForPickUp.Remove(id);
                    timer.Stop();
                }, true);
            };
            timer.Start();
        }

        public void PickUpItem(long id, Vector3 sourcePlayerPosition)
        {
            ArrowsLockedForPickUp.Remove(id);
            // The view is detached from the pool's references and then handed back to the factory.
            EntityFactory.Release(RemoveReferencesToMapEntity(id));
        }

        public override void ProcessMapEntityUpdatedEvent(MapEntityUpdatedEvent @event)
        {
            var entityData = @event.ProtoEvent.entity;
            var entityId = entityData.entity_id;
            if (EntitiesPool.TryGetValue(entityId, out var entity))
            {
                // && binds tighter than ||, so arrows always move, and other entities move only
                // when they carry a position and are not projectiles.
                if (entityData.position != null && entityData.projectile_entity == null || entityData.type == pMapEntityType.ARROW)
                {
                    MoveEntity(entityData.entity_id, @event.Move);
                }

                // A baby/adult mismatch (maturity 1 means baby) rebuilds the view through
                // AddMapEntity, which removes the old one; returning skips the info update on the
                // discarded view.
                if (entity is IBreedableMobEntityView breedableMobEntityView && entityData.maturitySpecified &&
                    breedableMobEntityView.IsBaby != (entityData.maturity == 1))
                {
                    AddMapEntity(@event);
                    return;
                }

                if (entity is IMobEntityView mobEntityView)
                {
                    // Taming state is filled in only while it still has the enum's zero value, so
                    // a known state is not overwritten by later updates.
                    if (mobEntityView.Mob is ITamableMobEntity tamableMobEntity && entityData.owner_idSpecified &&
                        tamableMobEntity.TamingState == 0)
                    {
                        tamableMobEntity.TamingState = GetTamingState(entityData.owner_id);
                    }

                    switch (entityData.mob_animation)
                    {
                        case pMobAnimation.EATING:
                        case pMobAnimation.IDLE1:
                            _audioController.MobIdle(mobEntityView.Mob.Type, mobEntityView.Mob.Position);
                            break;
                    }
                }

                // Runs for every existing entity that was not rebuilt, after any move and audio;
                // the colour flag tells the light-level update whether colour data came with the
                // event.
                entity.UpdateEntityInfo(entityData);
                ChangeEntityLightLevel(entity, entityData.colorSpecified);
            }
            else
            {
                AddMapEntity(@event);
            }
        }

        public override IList<IReleasable> Release()
        {
            // Subscribers are dropped before the base release so nothing is called on released
            // listeners.
            ArrowAdded = null;
            CheckIntersection = null;
            SnowballAdded = null;
            return base.Release();
        }

        private void ProjectileEntityViewOnCheckIntersection(long throwableEntityId, long shooterId, Ray ray,
            float distance)
        {
            OnCheckIntersection(throwableEntityId, shooterId, ray, distance);
        }

        protected override void MapEntityAdded(IMapEntityView mapEntityView, pMapPosition mapPosition, pMapEntity mapEntity)
        {
            base.MapEntityAdded(mapEntityView, mapPosition, mapEntity);

            // Arrows and snowballs raise their events only when projectile data is present; a
            // shooter id is read from it.
            if (mapEntity.type == pMapEntityType.ARROW &&
                mapEntity.projectile_entity != null)
            {
                OnArrowAdded(mapEntity.projectile_entity.shooter_id);
            }
            else if (mapEntity.type == pMapEntityType.SNOWBALL &&
                     mapEntity.projectile_entity != null)
            {
                OnSnowballAdded(mapEntity.projectile_entity.shooter_id);
            }
            else if (mapEntity.type == pMapEntityType.LIGHTNING)
            {
                _audioController.PlayLightning(Chunk.ToWorldPosition(mapPosition));

                // If the sky is already white (another flash in progress), returning keeps
                // _lastSkyColor from being overwritten with white, which would leave the sky
                // white.
                if (EnvironmentController.SkyBackgroundColor == Color.white) return;

                _lastSkyColor = EnvironmentController.SkyBackgroundColor;
                EnvironmentController.SkyBackgroundColor = Color.white;

                DelayedStartLauncher.PerformAction(new Action(() =>
                {
                    // Restores only if the sky is still white, so a colour set by other code
                    // during the blink is kept.
                    if (EnvironmentController.SkyBackgroundColor == Color.white)
                        EnvironmentController.SkyBackgroundColor = _lastSkyColor;
                }), BlinkDurationInMilliseconds);
            }

            if (mapEntityView is IProjectileEntityView projectileEntityView)
            {
                projectileEntityView.CheckIntersection += ProjectileEntityViewOnCheckIntersection;
            }

            if (mapEntityView is ITraderEntityView traderEntityView)
            {
                traderEntityView.SetLookObjectTransform(_playerController.Head);
            }

            if (mapEntityView is IEntityNickname entityNickname)
            {
                EntityNames.Add(entityNickname);
            }
        }

        protected virtual void OnArrowAdded(long shooterId)
        {
            ArrowAdded?.Invoke(shooterId);
        }

        protected virtual void OnSnowballAdded(long shooterId)
        {
            SnowballAdded?.Invoke(shooterId);
        }

        /// <summary>
        /// Owner id equal to the local player gives TamedByMe; any other non-zero id gives
        /// TamedByOtherPlayer; 0 gives Wild.
        /// </summary>
        private TamingState GetTamingState(long ownerId)
        {
            if (ownerId == _playerController.Id)
                return TamingState.TamedByMe;

            return ownerId != 0 ? TamingState.TamedByOtherPlayer : TamingState.Wild;
        }

        private void OnCheckIntersection(long throwableEntityId, long shooterId, Ray ray, float distance)
        {
            if (CheckIntersection != null)
            {
                CheckIntersection.Invoke(throwableEntityId, shooterId, ray, distance);
            }
        }
    }
}
