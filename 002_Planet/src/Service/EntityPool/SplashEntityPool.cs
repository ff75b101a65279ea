/*
 * Keeps splash-entity views in their own pool on top of the shared map-entity base. Each added
 * view has its intersection check forwarded through CheckIntersection. A position change plays a
 * splash sound when the entity crosses into water. Updates for existing splash entities only
 * refresh their info; they never call MoveEntity.
 */
using System;
using System.Collections.Generic;
using Planet.Controller;
using Planet.Controller.Audio;
using Planet.Controller.Entity;
using Planet.Controller.Environment;
using Planet.Model.Map.Block.Material;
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
    public class SplashEntityPool : MapEntityPoolBase<ISplashEntityView>, ISplashEntityPool
    {
        public const string SplashItemsHolderName = "Entities/SplashItems";

        private readonly IAudioController _audioController;

        public SplashEntityPool([Specify(Path = "Scripts")] TestableGameObject obj,
            IEnvironmentController environmentController, IEntityFactory entityFactory, IAudioController audioController,
            IDelayedStartLauncher delayedStartLauncher) : base(obj, environmentController, entityFactory, delayedStartLauncher)
        {
            _audioController = audioController;
        }

        public event Action<long, long, Ray, float> CheckIntersection;

        public override IList<IReleasable> Release()
        {
            CheckIntersection = null;
            return base.Release();
        }

        protected virtual void OnCheckIntersection(long throwableEntityId, long shooterId, Ray ray, float distance)
        {
            CheckIntersection?.Invoke(throwableEntityId, shooterId, ray, distance);
        }

        protected override void MapEntityAdded(ISplashEntityView mapEntityView, pMapPosition mapPosition,
            pMapEntity mapEntity)
        {
            base.MapEntityAdded(mapEntityView, mapPosition, mapEntity);

            // Each added view forwards its intersection checks to this pool's event; Release
            // clears the event's subscribers.
            mapEntityView.CheckIntersection += OnCheckIntersection;
        }

        protected override void MapEntityOnPositionChanged(IMapEntityView entityView, Vector3i lastPosition)
        {
            base.MapEntityOnPositionChanged(entityView, lastPosition);

            var currentPosition = entityView.MapEntity.Position3I;
            var currentBlock = entityView.MapEntity.Map.GetBlockMaterial(currentPosition.X, currentPosition.Y, currentPosition.Z);
            var lastBlock = entityView.MapEntity.Map.GetBlockMaterial(lastPosition.X, lastPosition.Y, lastPosition.Z);

            // The sound plays only on a change of block material into water, not while staying in
            // water or when leaving it.
            if (currentBlock != lastBlock)
            {
                if (currentBlock == BlockMaterial.Water)
                    _audioController.PlaySplashPotionInWater(entityView.MapEntity.Position);
            }
        }

        protected override void UpdateMapEntity(MapEntityUpdatedEvent @event)
        {
            // The base calls this only after ContainsKey succeeded, so the indexer finds the id;
            // position data in the event is passed to UpdateEntityInfo rather than to MoveEntity.
            EntitiesPool[@event.ProtoEvent.entity.entity_id].UpdateEntityInfo(@event.ProtoEvent.entity);
        }
    }
}
