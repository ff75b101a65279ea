/*
 * Keeps map entity views indexed two ways, by id in EntitiesPool and by chunklet position in
 * EntitiesInChunklets, and keeps both indexes in step as entities move, are removed, or whole
 * chunks are cleared. Removed views are handed back to the entity factory through Release. Chunk
 * visibility checks toggle each view's Enabled flag, light updates recolour views from the
 * environment controller's block light, and shadow flags depend on squared distance from the
 * position last given to SetObserverPosition. Removal can be deferred through the delayed start
 * launcher when a view asks for a delay.
 */
using System.Collections.Generic;
using System.Linq;
using Planet.Controller;
using Planet.Controller.Entity;
using Planet.Controller.Environment;
using Planet.Model.Map;
using Planet.Tools;
using Planet.Tools.Map;
using Planet.View.Entity;
using UnityEngine;
using Zenjector;
using Zenjector.Interface;

namespace Planet.Service.EntityPool
{
    public abstract class EntityPoolBase<T> : TestableComponent, IEntityPoolBase<T>
        where T : class, IMapEntityView
    {
        /// <summary>
        /// Squared distance, compared with SquareDistanceTo so no square root is needed; it is a
        /// radius of 16 units. Example: observer at the origin and entity at (10,0,10) gives 200,
        /// which is within 256, so the shadow is on.
        /// </summary>
        private const int SqrShadowDistance = 256;

        #region Dependency Injection
        protected readonly IDelayedStartLauncher DelayedStartLauncher;
        protected readonly IEntityFactory EntityFactory;
        protected IEnvironmentController EnvironmentController;
        /// <summary>
        /// Stays at the zero vector until SetObserverPosition is called, so earlier shadow checks
        /// measure from the origin.
        /// </summary>
        protected Vector3 ObserverPosition;
        #endregion

        #region Implementation of IEntityPoolBase
        /// <summary>
        /// Raised only on the RemoveEntity paths; ClearChunkEntities and ClearEntityPools release
        /// views without raising it. Release sets it to null, dropping every subscriber.
        /// </summary>
        public event System.Action<IMapEntityView> EntityRemoved;
        #endregion

        protected EntityPoolBase(TestableGameObject obj, IEnvironmentController environmentController,
            IEntityFactory entityFactory, IDelayedStartLauncher delayedStartLauncher)
            : base(obj)
        {
            DelayedStartLauncher = delayedStartLauncher;
            EnvironmentController = environmentController;
            EntityFactory = entityFactory;

            EntitiesInChunklets = new Dictionary<Vector3i, List<T>>();
            EntitiesPool = new Dictionary<long, T>();
        }

        /// <summary>
        /// Each key is a chunklet position mapped to the views inside it; the move and removal
        /// paths drop a key when its list becomes empty.
        /// </summary>
        public Dictionary<Vector3i, List<T>> EntitiesInChunklets { get; protected set; }
        public Dictionary<long, T> EntitiesPool { get; protected set; }
        public bool EntityRenderersEnabled { get; private set; }

        public virtual void RemoveEntity(long id)
        {
            // An unknown id is ignored, including a second call for an id that was already
            // removed.
            if (!EntitiesPool.TryGetValue(id, out var mapEntityView))
            {
                return;
            }

            // With a delay, the view is captured now but the removal work runs later, and
            // IsDestroyed is checked only at that later moment. On both paths the event is raised
            // before the references are removed, so handlers still find the view in the pool.
            if (mapEntityView.DelayTimeBeforeRemoval > 0)
            {
                void Action()
                {
                    if (mapEntityView.IsDestroyed)
                    {
                        return;
                    }

                    OnEntityRemoved(mapEntityView);
                    RemoveReferencesToMapEntity(id);
                    EntityFactory.Release(mapEntityView);
                }

                DelayedStartLauncher.PerformAction(Action, mapEntityView.DelayTimeBeforeRemoval, true);
            }
            else
            {
                if (mapEntityView.IsDestroyed)
                {
                    return;
                }

                OnEntityRemoved(mapEntityView);
                RemoveReferencesToMapEntity(id);
                EntityFactory.Release(mapEntityView);
            }
        }

        public void SetObserverPosition(Vector3 observerPosition)
        {
            ObserverPosition = observerPosition;
        }

        public virtual void CheckVisibilityEntity(Vector3i position, bool nearPlayer)
        {
            // While renderers are disabled, only showing is skipped. A call with nearPlayer false
            // still hides the chunklet's views.
            if (!EntityRenderersEnabled && nearPlayer)
            {
                return;
            }

            if (EntitiesInChunklets.TryGetValue(position, out var entities))
            {
                for (var index = 0; index < entities.Count; index++)
                {
                    var item = entities[index];
                    // Null entries and destroyed views are skipped rather than removed from the
                    // list.
                    if (item == null || item.IsDestroyed)
                    {
                        continue;
                    }

                    item.Enabled = nearPlayer;
                }
            }
        }

        #region Implementation of IEntityPoolBase

        public virtual void ClearChunkEntities(Vector2i chunkPosition)
        {
            // Keys are copied with ToArray because entries are removed inside the loop. The match
            // uses only X and Z, so every chunklet in the chunk's vertical column is cleared.
            foreach (var itemsToRemove in EntitiesInChunklets.Keys.ToArray())
            {
                if (itemsToRemove.X != chunkPosition.X || itemsToRemove.Z != chunkPosition.Z)
                {
                    continue;
                }

                foreach (var mapEntityView in EntitiesInChunklets[itemsToRemove])
                {
                    // Each view is dropped from the id index as well, keeping both indexes
                    // consistent before it is released.
                    EntitiesPool.Remove(mapEntityView.MapEntity.Id);
                    EntityFactory.Release(mapEntityView);
                }

                EntitiesInChunklets.Remove(itemsToRemove);
            }
        }

        public virtual void ClearEntityPools()
        {
            // Every pooled view is released first, then both indexes are emptied.
            foreach (var mapEntityView in EntitiesPool.Values)
            {
                EntityFactory.Release(mapEntityView);
            }

            EntitiesPool.Clear();
            EntitiesInChunklets.Clear();
        }

        public virtual void EnableEntityRenderers(bool enable)
        {
            EntityRenderersEnabled = enable;
            if (enable)
            {
                // Enabling does not force views on; each view re-runs its own visibility check.
                // Disabling forces Enabled off for all of them.
                foreach (var item in EntitiesPool.Values)
                {
                    item.CheckVisibility();
                }
            }
            else
            {
                foreach (var item in EntitiesPool.Values)
                {
                    item.Enabled = false;
                }
            }
        }

        public virtual void Initialize()
        {
            // Renderers start disabled, so CheckVisibilityEntity will not show anything until
            // EnableEntityRenderers(true) is called.
            EntityRenderersEnabled = false;
        }

        public void UpdateEntityLight(Vector3i chunkletPosition)
        {
            if (EntitiesInChunklets.TryGetValue(chunkletPosition, out var entities))
            {
                for (var index = 0; index < entities.Count; index++)
                {
                    var item = entities[index];
                    if (item == null || item.IsDestroyed)
                    {
                        continue;
                    }

                    // The view is recoloured from its block light first; visibility is rechecked
                    // only when renderers are enabled.
                    ChangeEntityLightLevel(item);
                    if (EntityRenderersEnabled)
                    {
                        item.CheckVisibility();
                    }
                }
            }
        }

        public virtual IList<IReleasable> Release()
        {
            // The event is cleared before ClearEntityPools, and the environment controller is
            // nulled afterwards. Light updates after Release would fail.
            EntityRemoved = null;
            ClearEntityPools();
            EnvironmentController = null;
            Obj.UnregisterComponent(this);
            return new List<IReleasable>();
        }

        protected virtual void MapEntityOnPositionChanged(IMapEntityView entityView, Vector3i lastPosition)
        {
            var mapEntityView = (T)entityView;

            var oldChunkletPosition = Chunklet.ToChunkletPosition(lastPosition);
            var newChunkletPosition = Chunklet.ToChunkletPosition(entityView.MapEntity.Position3I);

            // Light is refreshed on every move, even a move that stays inside the same chunklet.
            ChangeEntityLightLevel(entityView);

            // The chunklet index changes only if the view is found in its old chunklet's list and
            // the chunklet actually changed. Example: a view moving from chunklet A to B leaves A,
            // A's key is dropped if A is now empty, and the view is appended to B, creating B's
            // list if needed.
            if (!EntitiesInChunklets.ContainsKey(oldChunkletPosition))
            {
                return;
            }

            var chunkletEntities = EntitiesInChunklets[oldChunkletPosition];
            if (!chunkletEntities.Contains(mapEntityView))
            {
                return;
            }

            if (newChunkletPosition == oldChunkletPosition)
            {
                return;
            }

            if (EntityRenderersEnabled)
            {
                // Visibility is rechecked before the lists are updated.
                entityView.CheckVisibility();
            }

            chunkletEntities.Remove(mapEntityView);
            if (chunkletEntities.Count == 0)
            {
                EntitiesInChunklets.Remove(oldChunkletPosition);
            }

            if (EntitiesInChunklets.ContainsKey(newChunkletPosition))
            {
                EntitiesInChunklets[newChunkletPosition].Add(mapEntityView);
            }
            else
            {
                EntitiesInChunklets.Add(newChunkletPosition, new List<T> { mapEntityView });
            }

            // Shadow state is refreshed only when the view changed chunklet.
            UpdateShadow(mapEntityView);
        }

        private void OnEntityRemoved(IMapEntityView mapEntityView)
        {
            EntityRemoved?.Invoke(mapEntityView);
        }

        public virtual void UpdateEntityLight()
        {
            // UpdateEntityLight(Vector3i) does not alter the dictionary, so iterating it directly
            // here is allowed.
            foreach (var item in EntitiesInChunklets)
            {
                UpdateEntityLight(item.Key);
            }
        }

        /// <summary>
        ///     Helper methods
        /// </summary>
        protected void ChangeEntityLightLevel(IMapEntityView mapEntityView,
            bool forceChange = false)
        {
            // Views that are not initialized keep their current colour.
            if (!mapEntityView.IsInitialized) return;

            var blockLightColor =
                EnvironmentController.GetBlockLight(mapEntityView.MapEntity.Position3I);
            mapEntityView.SetColor(blockLightColor);
        }

        public void UpdateShadows()
        {
            // Recomputes the shadow flag for every pooled view, for example after the observer
            // position has changed.
            foreach (var item in EntitiesPool.Values)
            {
                UpdateShadow(item);
            }
        }

        protected virtual void UpdateShadow(T item)
        {
            if (ObserverPosition.SquareDistanceTo(item.Obj.Transform.Position) <= SqrShadowDistance)
            {
                item.SetInLookDistanceShadow(true);
            }
            else
            {
                item.SetInLookDistanceShadow(false);
            }
        }

        private void RemoveEntityViewFromAllChunklets(T entityView)
        {
            // Stops at the first list that held the view and leaves that list in place even if it
            // is now empty.
            foreach (var item in EntitiesInChunklets.Values)
            {
                if (item.Remove(entityView))
                {
                    return;
                }
            }
        }

        protected T RemoveReferencesToMapEntity(long id)
        {
            if (!EntitiesPool.TryGetValue(id, out var entity))
            {
                return null;
            }

            // Called before the position is read, so the chunklet key is computed only after the
            // position check has run.
            entity.CheckPositionChange();
            var position = Chunklet.ToChunkletPosition(entity.MapEntity.Position3I);

            // The id entry is removed first, so the id is gone from the pool even if the chunklet
            // lookup below fails.
            EntitiesPool.Remove(id);

#pragma warning disable SA1009
            if (EntitiesInChunklets.TryGetValue(position, out var pooledEntities))
            {
                if (pooledEntities.Remove(entity))
                {
                    if (pooledEntities.Count == 0)
                    {
                        EntitiesInChunklets.Remove(position);
                    }
                }
                else
                {
                    // The view was not in the chunklet for its current position, so every chunklet
                    // list is searched instead.
                    RemoveEntityViewFromAllChunklets(entity);
                }
            }
            else
            {
                // No list exists at the computed chunklet position. After logging, the method
                // still searches all chunklets and returns the view. A null return means only that
                // the id was not in the pool.
                SLogger.LogError($"Could not find map entity with id: {id} in chunklet {position}. This should not happen. " +
                                 "Possible inconsistency between server and client model.");
                RemoveEntityViewFromAllChunklets(entity);
            }
#pragma warning restore

            return entity;
        }

        #endregion
    }
}
