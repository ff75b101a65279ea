/*
 * Generic base for pools of map-entity views keyed by entity id and grouped by chunklet. Each
 * update event either updates an existing view or adds a new one built by the entity factory.
 * Adding first removes any view with the same id, then files the new view by chunklet and id,
 * applies light, shadow and visibility, and finally calls the overridable MapEntityAdded hook.
 * Moves go through MoveEntity, where subclasses can choose to keep the stored rotation.
 */
using System.Collections.Generic;
using Planet.Controller;
using Planet.Controller.Entity;
using Planet.Controller.Environment;
using Planet.Model.Entity;
using Planet.Model.Map;
using Planet.Model.Network.Multiplayer;
using Planet.Model.Network.Protobuf.Event;
using Planet.Tools.Map;
using Planet.View.Entity;
using protocol;
using UnityEngine;
using Zenjector;

namespace Planet.Service.EntityPool
{
    public abstract class MapEntityPoolBase<T> : EntityPoolBase<T>, IMapEntityPoolBase<T> where T : class, IMapEntityView
    {
        /// <summary>
        /// Subclasses return false to keep the entity's current rotation on moves instead of taking
        /// the rotation from the event.
        /// </summary>
        protected virtual bool ShouldUpdateRotationOnMove => true;

        protected MapEntityPoolBase(TestableGameObject obj, IEnvironmentController environmentController, IEntityFactory entityFactory, IDelayedStartLauncher delayedStartLauncher) : base(obj, environmentController, entityFactory, delayedStartLauncher)
        {
        }

        public virtual void ProcessMapEntityUpdatedEvent(MapEntityUpdatedEvent @event)
        {
            if (EntitiesPool.ContainsKey(@event.ProtoEvent.entity.entity_id))
            {
                UpdateMapEntity(@event);
            }
            else
            {
                AddMapEntity(@event);
            }
        }

        protected void AddMapEntity(MapEntityUpdatedEvent @event)
        {
            var mapPosition = @event.ProtoEvent.entity.position;
            var mapEntityData = @event.ProtoEvent.entity;
            var id = mapEntityData.entity_id;
            // The new view is created before the old one is removed; RemoveEntity is virtual, so
            // subclass cleanup (such as nickname removal) also runs here.
            var entityView = (T) EntityFactory.CreateMapEntity(mapEntityData);
            
            RemoveEntity(id);

            var chunkletPosition = Chunklet.ToChunkletPosition(entityView.MapEntity.Position3I);
            // Views are grouped by the chunklet that contains their block position; the first view
            // in a chunklet creates its list.
            if (EntitiesInChunklets.TryGetValue(chunkletPosition, out var entitiesInChunklet))
            {
                entitiesInChunklet.Add(entityView);
            }
            else
            {
                EntitiesInChunklets.Add(chunkletPosition, new List<T> {entityView});
            }

            EntitiesPool[id] = entityView;
            
            ChangeEntityLightLevel(entityView);
            UpdateShadow(entityView);

            // With renderers globally off, the view is disabled rather than having its visibility
            // checked.
            if (EntityRenderersEnabled)
            {
                entityView.CheckVisibility();
            }
            else
            {
                entityView.Enabled = false;
            }

            // Called last, so overrides see a view that is already in the pool and fully set up.
            MapEntityAdded(entityView, mapPosition, mapEntityData);
        }

        protected virtual void MapEntityAdded(T mapEntityView, pMapPosition pMapPosition, pMapEntity mapEntity)
        {
            mapEntityView.PositionChanged += MapEntityOnPositionChanged;
        }

        protected void MoveEntity(long id, EntityMove move)
        {
            // Moves for ids not in the pool are ignored.
            if (!EntitiesPool.TryGetValue(id, out var entityView))
            {
                return;
            }

            move.MapPosition.Rotation = ShouldUpdateRotationOnMove
                ? (Vector3) move.Rotation
                : entityView.MapEntity.Rotation;

            entityView.MoveTo(move);
        }

        protected virtual void UpdateMapEntity(MapEntityUpdatedEvent @event)
        {
            // Events without a position carry no move, so they leave the view unchanged.
            if (@event.ProtoEvent.entity.position == null) return;

            MoveEntity(@event.ProtoEvent.entity.entity_id, @event.Move);
        }
    }
}
