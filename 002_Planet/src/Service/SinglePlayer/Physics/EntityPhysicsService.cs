/*
 * Keeps the single-player world's entities in two shared structures: a registry keyed by entity
 * id, and EntityChunkList, which groups the same entities by chunk coordinate. The Create* helpers
 * ask the factory for an entity, initialize it with a fresh id and hand it to AddEntity. AddEntity
 * subscribes to the entity's events, files it under its chunk and publishes a spawn event. Later
 * entity callbacks (movement, landing, damage, burning, animation, status effects) become
 * MapEntityUpdatedEvents for the process event service, and movement also re-files the entity
 * under its new chunk. Each time-controller tick merges grounded item stacks and lets enabled
 * living entities collide; Release tears all of this down.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Planet.Controller;
using Planet.Controller.Environment;
using Planet.Enums;
using Planet.Enums.Thread;
using Planet.Model;
using Planet.Model.Entity;
using Planet.Model.Map;
using Planet.Model.Map.Item;
using Planet.Model.Network.Protobuf.Event;
using Planet.Model.Singleplayer;
using Planet.Model.Singleplayer.Entity;
using Planet.Model.Singleplayer.Entity.Mobs;
using Planet.Model.Singleplayer.Entity.Player;
using Planet.Model.Singleplayer.Map;
using Planet.Service.Collision;
using Planet.Service.Map;
using Planet.Service.Network;
using Planet.Service.Singleplayer.TickBlocksService;
using Planet.Service.Tools;
using Planet.Tools;
using Planet.Tools.Extensions;
using Planet.Tools.Map;
using protocol;
using UnityEngine;
using Zenjector.Interface;
using Random = UnityEngine.Random;

namespace Planet.Service.Singleplayer.Physics
{
    /// <summary>
    /// Implements IReleasable so the owner can tear it down; Release returns the collision service
    /// as the next thing to release.
    /// </summary>
    public class EntityPhysicsService : IEntityPhysicsService, IReleasable
    {
        private readonly IBlocksProcessService _blocksProcessService;
        private readonly ISingleplayerCollisionEntityService _collisionEntityService;
        private readonly IEnvironmentController _environmentController;
        /// <summary>
        /// Primary registry of live entities. Almost every callback first checks membership here,
        /// so events raised by an entity after RemoveEntity are ignored.
        /// </summary>
        private readonly Dictionary<long, ISingleplayerEntity> _entitiesDictionary = new Dictionary<long, ISingleplayerEntity>();
        private readonly IMap _map;
        /// <summary>
        /// Added to a block position in CreateMapEntityFromBlock so a mob spawns at the block's
        /// centre, e.g. block (3, 10, 7) gives (3.5, 10.5, 7.5).
        /// </summary>
        private readonly Vector3 _mapEntityOffset = new Vector3(0.5f, 0.5f, 0.5f);
        private readonly IProcessEventService _processEventService;
        private readonly ISingleplayerEntityFactory _singleplayerEntityFactory;
        private readonly ISingleplayerPlayerHolder _singleplayerPlayerHolder;
        private readonly IThreadController _threadController;
        private readonly ITickBlocksService _tickBlocksService;
        private readonly IToolsService _toolsService;

        /// <summary>
        /// Chunk coordinate to the entities filed under it. ChangePositionEntityProcess,
        /// ForceRemoveEntity and RemoveChunkWithoutEntities drop a key once its list becomes empty.
        /// The same dictionary is passed to the collision service for its AABB queries.
        /// </summary>
        public Dictionary<Vector2i, List<ISingleplayerEntity>> EntityChunkList { get; } = new Dictionary<Vector2i, List<ISingleplayerEntity>>();

        public EntityPhysicsService(IProcessEventService processEventService, ISingleplayerEntityFactory singleplayerEntityFactory, IToolsService toolsService, ISingleplayerPlayerHolder singleplayerPlayerHolder, IEnvironmentController environmentController, IThreadController threadController,
            IBlocksProcessService blocksProcessService, IMap map, ISingleplayerCollisionEntityService collisionEntityService, ITickBlocksService tickBlocksService)
        {
            _processEventService = processEventService;
            _singleplayerEntityFactory = singleplayerEntityFactory;
            _toolsService = toolsService;
            _singleplayerPlayerHolder = singleplayerPlayerHolder;
            _blocksProcessService = blocksProcessService;
            _tickBlocksService = tickBlocksService;
            _map = map;
            _environmentController = environmentController;
            _threadController = threadController;
            _collisionEntityService = collisionEntityService;
            // The tick handler is attached for the service's whole lifetime and is detached only
            // in Release.
            _toolsService.TimeController.Tick += TimeControllerOnTick;
        }

        public event Action<Vector2i> ChunkChanged;
        public event Action<ISingleplayerEntity, long> EntityDestroy;
        public event Action<ISingleplayerEntity> EntityRemoved;
        public event Action<ISingleplayerEntity, Vector3> EntityTransformChanged;
        public event Action<long, Vector3, float> PigKilledByLightning;

        public ILivingEntity PlayerEntity
        {
            // Read through the holder on every access, so it reflects whichever player the holder
            // currently has.
            get { return _singleplayerPlayerHolder.Player; }
        }

        public void AddEntity(ISingleplayerEntity entity)
        {
            // A duplicate id is rejected before any handler is attached, so the same entity never
            // gets its event handlers subscribed twice.
            if (_entitiesDictionary.ContainsKey(entity.Id))
            {
                Debug.LogWarning("already contains entity with id: " + entity.Id);
                return;
            }
            _entitiesDictionary.Add(entity.Id, entity);
            entity.TransformChanged += EntityOnTransformChanged;
            entity.Grounded += EntityOnGrounded;
            entity.Destroy += EntityOnDestroy;

            // Enabled is set before the spawn event and chunk filing, so tick processing and AABB
            // queries treat the entity as active from here on.
            entity.Enabled = true;

            // Mobs raise extra events (animation, burning, damage, status effects). RemoveEntity
            // must detach the same four handlers.
            IMob mob = entity as IMob;
            if (mob != null)
            {
                mob.EntityAnimationUpdate += MobOnEntityAnimationUpdate;
                mob.BurningStatusChange += EntityOnBurningStatusChange;
                mob.ReceiveDamage += EntityOnReceiveDamage;
                mob.StatusEffectsUpdated += MobOnStatusEffectsUpdated;
            }

            // The entity is filed under its ChunkPosition at the moment of adding. Later moves are
            // handled by ChangePositionEntityProcess from the transform-changed handler.
            if (EntityChunkList.ContainsKey(entity.ChunkPosition))
            {
                EntityChunkList[entity.ChunkPosition].Add(entity);
            }
            else
            {
                EntityChunkList.Add(entity.ChunkPosition, new List<ISingleplayerEntity> { entity });
            }

            // The spawn event goes out before SetActive, and ChunkChanged is raised last, after
            // the entity is already in EntityChunkList.
            AddEntityEvent(entity);
            entity.SetActive(true);

            OnChunkChanged(entity.ChunkPosition);
        }

        /// <summary>
        /// Registers the entity by id only. It gets no handlers, no chunk filing and no spawn
        /// event, so GetEntity finds it but chunk-based queries and the tick's collision pass do
        /// not. RemoveEntity still works on it, because the chunk lookup falls through to
        /// ForceRemoveEntity, which finds nothing.
        /// </summary>
        public void AddEntityToList(ISingleplayerEntity entity)
        {
            if (!_entitiesDictionary.ContainsKey(entity.Id))
            {
                _entitiesDictionary.Add(entity.Id, entity);
            }
        }

        public void ChangePositionEntityProcess(ISingleplayerEntity entity)
        {
            // Fast path: the entity is already listed under its current chunk, so nothing changed.
            if (EntityChunkList.ContainsKey(entity.ChunkPosition))
            {
                if (EntityChunkList[entity.ChunkPosition].Contains(entity))
                {
                    return;
                }
            }

            // The entity does not record its previous chunk, so every chunk list is scanned for
            // it. Keys are copied first because removing an emptied key while enumerating
            // EntityChunkList.Keys would invalidate the enumerator.
            List<Vector2i> keys = new List<Vector2i>(EntityChunkList.Keys);
            for (int i = 0; i < keys.Count; i++)
            {
                Vector2i key = keys[i];
                if (EntityChunkList[key].Contains(entity))
                {
                    EntityChunkList[key].Remove(entity);
                    // The chunk that lost the entity is announced. A move from (0,0) to (1,0)
                    // raises ChunkChanged for (0,0) here and for (1,0) at the end.
                    OnChunkChanged(key);

                    if (EntityChunkList[key].Count == 0)
                    {
                        EntityChunkList.Remove(key);
                    }
                    // The scan stops at the first hit; the bookkeeping files each entity under at
                    // most one chunk.
                    break;
                }
            }

            if (EntityChunkList.ContainsKey(entity.ChunkPosition))
            {
                EntityChunkList[entity.ChunkPosition].Add(entity);
            }
            else
            {
                EntityChunkList.Add(entity.ChunkPosition, new List<ISingleplayerEntity> { entity });
            }

            OnChunkChanged(entity.ChunkPosition);
        }

        public bool CheckCollidePlayerWith(Bounds aabb)
        {
            // Plain AABB overlap test against the current player's bounding box.
            return PlayerEntity.BoundingBox.Overlaps(aabb);
        }

        public void ClearAggressiveMobEntityByChunk(Vector2i position)
        {
            if (EntityChunkList.ContainsKey(position))
            {
                List<ISingleplayerEntity> entities = EntityChunkList[position];
                // The loop walks backwards because RemoveEntity removes the entity from this same
                // list, which shifts later indices. The local reference stays usable even if the
                // emptied key is dropped from the dictionary.
                for (int i = entities.Count - 1; i >= 0; i--)
                {
                    IAggresiveMob aggresiveMob = entities[i] as IAggresiveMob;
                    if (aggresiveMob != null)
                    {
                        RemoveEntity(aggresiveMob.Id);
                    }
                    else
                    {
                        IPassiveMob passiveMob = entities[i] as IPassiveMob;
                        // Passive mobs are cleared only while they are angry. Other entity kinds
                        // in the chunk are left alone.
                        if (passiveMob != null && passiveMob.IsAngry)
                        {
                            RemoveEntity(passiveMob.Id);
                        }
                    }
                }
            }
        }

        public ISingleplayerDroppableItem CreateDroppableItem(ItemStack itemStack, Vector3 position, long sourceEntityId = 0L)
        {
            // The factory result is cast to the expected interface; a factory returning another
            // type would throw InvalidCastException here.
            ISingleplayerDroppableItem droppableItem = (ISingleplayerDroppableItem)_singleplayerEntityFactory.CreateEntity(EntityType.Item);
            droppableItem.Initialize(MapEntityIdGenerator.NextId, position, 0f, pMapEntityType.ITEM_ENTITY);
            droppableItem.SetItemStack(itemStack);
            // SourceEntityId is set before AddEntity so the spawn event built in AddEntityEvent
            // includes it whenever it is non-zero.
            droppableItem.SourceEntityId = sourceEntityId;
            AddEntity(droppableItem);

            return droppableItem;
        }

        public ISingleplayerFallingBlock CreateFallingBlock(Vector3 position, ItemKey itemKey, int ticks)
        {
            ISingleplayerFallingBlock singleplayerFallingBlock = (ISingleplayerFallingBlock)_singleplayerEntityFactory.CreateEntity(EntityType.FallingBlock);
            // The spawn event for a falling block reads the map's block data at the entity's
            // Position3I as its metadata, so that lookup happens during AddEntity below.
            singleplayerFallingBlock.Initialize(MapEntityIdGenerator.NextId, position, 0f, pMapEntityType.FALLING_BLOCK, _environmentController, itemKey, ticks);
            AddEntity(singleplayerFallingBlock);

            return singleplayerFallingBlock;
        }

        public void CreateFireAtPosition(Vector3i position)
        {
            // The target cell is tried first, then the cell directly above it. At most one of
            // these two gets fire.
            if (_map.GetBlockData(position).IsEmpty && FireBlockDecorator.CanPlaceBlockAt(_map, position))
            {
                PutFireBlockAt(position);
            }
            else
            {
                Vector3i newPosition = position + Vector3i.Up;
                if (_map.GetBlockData(newPosition).IsEmpty && FireBlockDecorator.CanPlaceBlockAt(_map, newPosition))
                {
                    PutFireBlockAt(newPosition);
                }
            }

            // Four extra attempts land on random cells in the 3×3×3 cube around the original
            // position. Random.Range(0, 3) yields 0, 1 or 2, so each offset is -1, 0 or 1. A cell
            // that already holds fire is no longer empty and is skipped.
            for (int i = 0; i < 4; i++)
            {
                Vector3i nextTickPosition = position + new Vector3i(Random.Range(0, 3) - 1, Random.Range(0, 3) - 1, Random.Range(0, 3) - 1);

                if (_map.GetBlockData(nextTickPosition).IsEmpty && FireBlockDecorator.CanPlaceBlockAt(_map, nextTickPosition))
                {
                    PutFireBlockAt(nextTickPosition);
                }
            }
        }

        public void CreateMapEntityFromBlock(BlockDecorator blockDecorator, Vector3 position)
        {
            pMapEntityType? entityType = blockDecorator.MapEntityType;

            // Decorators without a MapEntityType spawn nothing. Otherwise the entity is treated as
            // a mob, given a random yaw and placed at the block centre.
            if (entityType.HasValue)
            {
                IMob mob = (IMob)_singleplayerEntityFactory.CreateEntity(entityType.Value);
                mob.Initialize(MapEntityIdGenerator.NextId, position + _mapEntityOffset, MathU.RandomAngle(), entityType.Value, true);
                AddEntity(mob);
            }
        }

        public ISingleplayerArrow CreateSingleplayerArrow(int metadata, EntityType type, Vector3 position, Vector3 velocity, float yaw, float pitch, long sourceEntityId = 0L, bool isStuck = false)
        {
            // The factory is always asked for an arrow. The type argument only sets the
            // pMapEntityType the arrow reports.
            ISingleplayerArrow singleplayerArrow = (ISingleplayerArrow)_singleplayerEntityFactory.CreateEntity(EntityType.Arrow);
            singleplayerArrow.Initialize(metadata, MapEntityIdGenerator.NextId, position, yaw, pitch, type.ToPType(), _environmentController, isStuck);
            singleplayerArrow.SourceEntityId = sourceEntityId;
            // Shoot runs before AddEntity, so the spawn event sees the projectile in its launched
            // state.
            singleplayerArrow.Shoot(velocity);
            AddEntity(singleplayerArrow);

            return singleplayerArrow;
        }

        public ISingleplayerSplashPotion CreateSplashPotion(int metadata, Vector3 position, Vector3 velocity, long sourceEntityId = 0L)
        {
            ISingleplayerSplashPotion singleplayerSplashPotion = (ISingleplayerSplashPotion)_singleplayerEntityFactory.CreateEntity(Enums.EntityType.SplashPotion);
            // Splash potions start with zero yaw and pitch; their direction comes only from the
            // velocity passed to Shoot.
            singleplayerSplashPotion.Initialize(metadata, MapEntityIdGenerator.NextId, position, 0f, 0, pMapEntityType.SPLASH_POTION, _environmentController, false);
            singleplayerSplashPotion.SourceEntityId = sourceEntityId;
            singleplayerSplashPotion.Shoot(velocity);
            AddEntity(singleplayerSplashPotion);

            return singleplayerSplashPotion;
        }

        public ISingleplayerEntity CreateThrowingEntity(EntityType type, Vector3 position, Vector3 velocity, float yaw, float pitch, long sourceEntityId = 0L, bool isStuck = false)
        {
            // Unlike the arrow helper, the factory is asked for the given type, and the result
            // must implement ISingleplayerProjectileEntity.
            ISingleplayerProjectileEntity entity = (ISingleplayerProjectileEntity)_singleplayerEntityFactory.CreateEntity(type);
            entity.Initialize(MapEntityIdGenerator.NextId, position, yaw, pitch, type.ToPType(), _environmentController, isStuck);
            entity.SourceEntityId = sourceEntityId;
            entity.Shoot(velocity);
            AddEntity(entity);

            return entity;
        }

        public ISingleplayerTNT CreateTNT(Vector3 position)
        {
            // The TNT is returned unprimed. StrikeLightning, for example, calls Activate on the
            // result itself.
            ISingleplayerTNT singleplayerTNT = (ISingleplayerTNT)_singleplayerEntityFactory.CreateEntity(EntityType.TNT);
            singleplayerTNT.Initialize(MapEntityIdGenerator.NextId, position, 0f, pMapEntityType.PRIMED_TNT);
            AddEntity(singleplayerTNT);

            return singleplayerTNT;
        }

        /// <summary>
        /// Only clears Enabled; the entities stay registered and filed. Disabled entities are
        /// skipped by the tick's collision pass and by the overlap helper, and nothing here
        /// re-enables them.
        /// </summary>
        public void DisableEntitiesInChunk(Vector2i position)
        {
            if (EntityChunkList.ContainsKey(position))
            {
                List<ISingleplayerEntity> entities = EntityChunkList[position];
                for (int i = entities.Count - 1; i >= 0; i--)
                {
                    entities[i].Enabled = false;
                }
            }
        }

        /// <summary>
        /// Second half of a mark-then-dispose sequence: only entities flagged by
        /// MarkEntityToDispose are removed. The loop walks backwards because RemoveEntity shrinks
        /// this list.
        /// </summary>
        public void DisposeEntityOnChunk(Vector2i position)
        {
            if (EntityChunkList.ContainsKey(position))
            {
                List<ISingleplayerEntity> entities = EntityChunkList[position];
                for (int i = entities.Count - 1; i >= 0; i--)
                {
                    if (entities[i].IsNeedToRemove)
                    {
                        RemoveEntity(entities[i].Id);
                    }
                }
            }
        }

        /// <summary>
        /// Picks the closest entity of the requested type by squared distance, skipping the
        /// querying entity by reference. Returns null when nothing else matches. Because the
        /// comparison is &lt;=, a later candidate at an equal distance replaces an earlier one.
        /// </summary>
        public IEntity FindNearestEntityWithinAABB(Type classType, Bounds aabb, ISingleplayerEntity entity)
        {
            List<IEntity> entities = _collisionEntityService.GetEntitiesWithinAABB(classType, aabb, EntityChunkList);
            IEntity entityToAttack = null;
            float maxSqrDistance = float.MaxValue;
            for (int i = 0; i < entities.Count; i++)
            {
                ISingleplayerEntity newEntity = (ISingleplayerEntity)entities[i];
                if (!ReferenceEquals(newEntity, entity))
                {
                    float distance = entity.GetDistanceSqrToEntity(newEntity);
                    if (distance <= maxSqrDistance)
                    {
                        entityToAttack = newEntity;
                        maxSqrDistance = distance;
                    }
                }
            }

            return entityToAttack;
        }

        /// <summary>
        /// Collects enabled entities whose boxes overlap entityAABB. The chunk range comes from the
        /// box widened by 2 units on X and Z and floored. For example, min.x 14.5 and max.x 15.5
        /// give 12 and 17 before chunk conversion. The overlap test itself uses the unwidened box.
        /// </summary>
        public List<ISingleplayerEntity> GetEntitiesWithinAABBExcludingEntity(ISingleplayerEntity entity, Bounds entityAABB)
        {
            List<ISingleplayerEntity> boundingBoxesList = new List<ISingleplayerEntity>();
            int maxX = (int)Math.Floor(entityAABB.min.x - 2.0f);
            int maxX1 = (int)Math.Floor(entityAABB.max.x + 2.0f);
            int maxZ = (int)Math.Floor(entityAABB.min.z - 2.0f);
            int maxZ1 = (int)Math.Floor(entityAABB.max.z + 2.0f);

            Vector2i minChunk = Chunk.ToChunkPosition(maxX, maxZ);
            Vector2i maxChunk = Chunk.ToChunkPosition(maxX1, maxZ1);
            // Every chunk in the inclusive rectangle is visited; chunks without a key in
            // EntityChunkList are skipped.
            for (int i = minChunk.X; i <= maxChunk.X; i++)
            {
                for (int j = minChunk.Z; j <= maxChunk.Z; j++)
                {
                    Vector2i targetChunk = new Vector2i(i, j);
                    if (EntityChunkList.ContainsKey(targetChunk))
                    {
                        GetEntitiesWithinAABBForEntity(entity, entityAABB, boundingBoxesList, targetChunk);
                    }
                }
            }

            return boundingBoxesList;
        }

        public ISingleplayerEntity GetEntity(long id)
        {
            ISingleplayerEntity entity;

            // Unknown ids return null instead of throwing.
            return !_entitiesDictionary.TryGetValue(id, out entity) ? null : entity;
        }

        public bool HasEntityOnChunk(Vector2i chunkPosition)
        {
            // The key check and the count check together give false both for a chunk never seen
            // and for one whose list is empty.
            return EntityChunkList.ContainsKey(chunkPosition) && EntityChunkList[chunkPosition].Count > 0;
        }

        public void HitEntity(Vector2i chunkPosition, long entityId, int damage, ISingleplayerPlayer singleplayerPlayer)
        {
            // Unknown ids are ignored. A known id that is not an IMob would throw on the cast.
            if (_entitiesDictionary.ContainsKey(entityId))
            {
                IMob entity = (IMob)_entitiesDictionary[entityId];
                // The player's AttackTarget is set before damage is applied, so it already points
                // at the victim while DamageEntity runs.
                singleplayerPlayer.AttackTarget = entity;
                entity.DamageEntity(damage, pDamageType.HIT, singleplayerPlayer);
            }
        }

        public void MarkEntityToDispose(List<Vector2i> chunkPositions)
        {
            for (int i = 0; i < chunkPositions.Count; i++)
            {
                Vector2i position = chunkPositions[i];
                if (EntityChunkList.ContainsKey(position))
                {
                    List<ISingleplayerEntity> entities = EntityChunkList[position];
                    for (int j = 0; j < entities.Count; j++)
                    {
                        // Only sets IsNeedToRemove; the actual removal happens in
                        // DisposeEntityOnChunk.
                        entities[j].IsNeedToRemove = true;
                    }
                }
            }
        }

        public void RemoveEntity(long id, bool sendEvent = true)
        {
            // Removing an unknown or already removed id does nothing, so repeated calls with the
            // same id are harmless.
            if (!_entitiesDictionary.ContainsKey(id))
            {
                return;
            }

            ISingleplayerEntity entity = _entitiesDictionary[id];
            // Disabling first makes the damage handler and the tick collision pass skip the entity
            // while it is being torn down.
            entity.Enabled = false;

            // The chunk is captured and announced before the entity leaves the chunk lists.
            Vector2i chunk = entity.ChunkPosition;
            OnChunkChanged(chunk);

            _entitiesDictionary.Remove(id);
            RemoveEntityFromChunk(entity);

            entity.TransformChanged -= EntityOnTransformChanged;
            entity.Destroy -= EntityOnDestroy;
            entity.Grounded -= EntityOnGrounded;

            // EntityRemoved listeners are called after the entity has left both structures but
            // before the mob handlers are detached.
            OnEntityRemoved(entity);

            IMob mob = entity as IMob;
            if (mob != null)
            {
                mob.EntityAnimationUpdate -= MobOnEntityAnimationUpdate;
                mob.BurningStatusChange -= EntityOnBurningStatusChange;
                mob.ReceiveDamage -= EntityOnReceiveDamage;
                mob.StatusEffectsUpdated -= MobOnStatusEffectsUpdated;
            }

            // The player entity is never returned to the factory and produces no removal events;
            // only its registration and handlers are dropped.
            if (entity.EntityType != EntityType.Player)
            {
                _singleplayerEntityFactory.Release(entity);

                // With sendEvent false the entity is still released to the factory, but no
                // network-facing events are produced.
                if (!sendEvent)
                {
                    return;
                }

                // When events are sent, a final position update flagged as a teleport goes out,
                // followed by the removal event.
                SendMapEntityUpdatedEvent(id, entity.Position, entity.Rotation.y, entity.Rotation.x, entity, true);
                _processEventService.ProcessMapEntityRemovedEvent(id);
            }
        }

        public void StrikeLightning(Vector3i position, int lightningDamageRadius)
        {
            // Bounds takes a centre and a size, so the box extends lightningDamageRadius in every
            // direction. A radius of 3 gives a 6×6×6 box around the strike position.
            List<IEntity> entitiesToDamage = _collisionEntityService.GetEntitiesWithinAABB(typeof(ILivingEntity), new Bounds((Vector3)position, Vector3.one * 2 * lightningDamageRadius), EntityChunkList);
            if (entitiesToDamage.Count != 0)
            {
                // The integer overload of Random.Range excludes its upper bound, so the index is
                // always valid. Only this one randomly chosen entity is affected.
                int randomEntityIndex = UnityEngine.Random.Range(0, entitiesToDamage.Count);
                ISingleplayerEntity entity = (ISingleplayerEntity)entitiesToDamage[randomEntityIndex];

                ICreeper creeper = entity as ICreeper;
                CreateLightning(entity.Position);
                // Pigs and piglets take no damage here; only the PigKilledByLightning event is
                // raised, with the entity's id, position and yaw.
                if (entity.EntityType == EntityType.Pig || entity.EntityType == EntityType.Piglet)
                {
                    OnPigKilledByLightning(entity.Id, entity.Position, entity.Rotation.y);
                }
                else
                {
                    if (creeper != null)
                    {
                        // A creeper is charged instead of damaged, and its new charged state is
                        // published in an update event with its chunk-local position.
                        creeper.Charge();
                        Vector3 newCreeperChargedPosition = Chunk.ToLocalPosition(creeper.ChunkPosition, creeper.Position);
                        MapEntityUpdatedEvent creeperMapUpdateEvent = EventServiceFactory.CreateMapEntityUpdatedEvent(creeper.Id, creeper.EntityType.ToPType(), creeper.ChunkPosition, newCreeperChargedPosition, creeper.Rotation.y, 0, false, 0);
                        EventServiceFactory.SpecifyCreeperCharge(creeperMapUpdateEvent, creeper.IsCharged);
                        _processEventService.ProcessMapEntityUpdatedEvent(creeperMapUpdateEvent);
                    }
                    else
                    {
                        // Every other living entity takes 5 points of fire damage.
                        entity.DamageEntity(5, pDamageType.FIRE);
                    }
                }
            }
            else
            {
                // With nothing to hit, lightning strikes the block centre on X and Z, at the
                // block's base height.
                Vector3 lightningStrikePosition = (Vector3)position + new Vector3(0.5f, 0f, 0.5f);
                CreateLightning(lightningStrikePosition);

                // When the struck block has id 46, that block is removed and an activated TNT
                // entity is spawned at the strike point. Otherwise fire is started around the
                // position.
                if (_map.GetBlockData(position).Id == 46)
                {
                    _blocksProcessService.RemoveBlockData(position);
                    CreateTNT(lightningStrikePosition).Activate();
                }
                else
                {
                    CreateFireAtPosition(position);
                }
            }
        }

        /// <summary>
        /// Does not move the entity. It republishes the current position with is_teleport set and
        /// the server time, so receivers treat it as a jump rather than movement.
        /// </summary>
        public void TeleportEntity(ILivingEntity entity)
        {
            pMapEntityType type = entity.EntityType.ToPType();
            Vector3 localPosition = Chunk.ToLocalPosition(entity.ChunkPosition, entity.Position);
            MapEntityUpdatedEvent @event = EventServiceFactory.CreateMapEntityUpdatedEvent(entity.Id, type, entity.ChunkPosition, localPosition, entity.Rotation.y, 0f, false, _toolsService.TimeController.ServerTimeMilliseconds);
            @event.ProtoEvent.is_teleport = true;
            _processEventService.ProcessMapEntityUpdatedEvent(@event);
        }

        public IList<IReleasable> Release()
        {
            // Ids are copied to an array because RemoveEntity removes entries from the dictionary
            // being enumerated.
            foreach (long id in _entitiesDictionary.Keys.ToArray())
            {
                RemoveEntity(id);
            }

            // Events are cleared only after every removal, so EntityRemoved and ChunkChanged
            // listeners still hear about each entity removed above.
            ChunkChanged = null;
            EntityDestroy = null;
            EntityRemoved = null;
            EntityTransformChanged = null;
            PigKilledByLightning = null;
            EntityChunkList.Clear();
            _toolsService.TimeController.Tick -= TimeControllerOnTick;

            return new List<IReleasable>
            {
                _collisionEntityService
            };
        }

        private void EntityOnBurningStatusChange(long id)
        {
            // A burning change from an entity that is no longer registered is ignored.
            if (!_entitiesDictionary.ContainsKey(id))
            {
                return;
            }

            IMob entity = (IMob)_entitiesDictionary[id];
            Vector3 localPosition = Chunk.ToLocalPosition(entity.ChunkPosition, entity.Position);
            MapEntityUpdatedEvent mapEntityUpdatedEvent = EventServiceFactory.CreateMapEntityUpdatedEvent(entity.Id, entity.EntityType.ToPType(), entity.ChunkPosition, localPosition, entity.Rotation.y, 0f, false, 0);
            // The update carries the mob's current IsBurning value along with its chunk-local
            // position.
            EventServiceFactory.SpecifyBurning(mapEntityUpdatedEvent, entity.IsBurning);
            _processEventService.ProcessMapEntityUpdatedEvent(mapEntityUpdatedEvent);
        }

        private void EntityOnDestroy(ISingleplayerEntity singleplayerEntity, long attackerId)
        {
            OnEntityDestroy(singleplayerEntity, attackerId);
        }

        private void EntityOnReceiveDamage(long id, long attackerId, pDamageType type)
        {
            if (_entitiesDictionary.ContainsKey(id))
            {
                IMob entity = (IMob)_entitiesDictionary[id];
                // A disabled mob, such as one in the middle of RemoveEntity, produces no damage
                // events.
                if (entity.Enabled)
                {
                    // A position update is sent first, then the damage event, with the killed flag
                    // taken from the negated IsAlive.
                    SendMapEntityUpdatedEvent(id, entity.Position, entity.Rotation.y, entity.Rotation.x, entity, false);
                    _processEventService.ProcessEntityDamagedEvent(id, attackerId, !entity.IsAlive, type);
                }
            }
        }

        private void EntityOnGrounded(long id)
        {
            if (!_entitiesDictionary.ContainsKey(id))
            {
                return;
            }

            ISingleplayerEntity entityGrounded = _entitiesDictionary[id];
            // Landing publishes the entity's current position and rotation as a normal,
            // non-teleport update.
            SendMapEntityUpdatedEvent(id, entityGrounded.Position, entityGrounded.Rotation.y, entityGrounded.Rotation.x, entityGrounded, false);
        }

        private void EntityOnTransformChanged(long id, Vector3 prevPosition, Vector3 currentPosition, float yaw, float pitch)
        {
            if (!_entitiesDictionary.ContainsKey(id))
                return;

            ISingleplayerEntity entity = _entitiesDictionary[id];

            // Network updates are throttled by CheckMoveEventPeriod, but chunk re-filing and the
            // EntityTransformChanged event run on every transform change, so the chunk index never
            // lags behind.
            if (entity.CheckMoveEventPeriod())
            {
                SendMapEntityUpdatedEvent(id, currentPosition, yaw, pitch, entity);
            }

            ChangePositionEntityProcess(entity);
            OnEntityTransformChanged(entity, prevPosition);
        }

        private void MobOnEntityAnimationUpdate(IMob mob)
        {
            // Dead mobs do not publish animation changes.
            if (mob == null || !mob.IsAlive)
            {
                return;
            }

            Vector3 localPosition = Chunk.ToLocalPosition(mob.ChunkPosition, mob.Position);
            MapEntityUpdatedEvent @event = EventServiceFactory.CreateMapEntityUpdatedEvent(mob.Id, mob.EntityType.ToPType(), mob.ChunkPosition, localPosition, mob.Rotation.y, 0f, false, 0);
            EventServiceFactory.SpecifyAnimation(@event, mob.Animation);
            _processEventService.ProcessMapEntityUpdatedEvent(@event);
        }

        private void MobOnStatusEffectsUpdated(long id, pStatusEffects statusEffects)
        {
            ISingleplayerEntity entity = _entitiesDictionary[id];
            Vector3 localPosition = Chunk.ToLocalPosition(entity.ChunkPosition, entity.Position);
            MapEntityUpdatedEvent @event = EventServiceFactory.CreateMapEntityUpdatedEvent(id, entity.EntityType.ToPType(), entity.ChunkPosition, localPosition, entity.Rotation.y, 0f, false, 0);
            // The status effects are written directly onto the protobuf entity of an otherwise
            // plain position update.
            @event.ProtoEvent.entity.status_effects = statusEffects;
            _processEventService.ProcessMapEntityUpdatedEvent(@event);
        }

        private void TimeControllerOnTick()
        {
            // Entities are not removed or added inside this loop; doing so would modify the
            // dictionary during foreach and throw InvalidOperationException.
            foreach (ISingleplayerEntity singleplayerEntity in _entitiesDictionary.Values)
            {
                ISingleplayerDroppableItem dropEntity = singleplayerEntity as ISingleplayerDroppableItem;
                if (dropEntity != null && dropEntity.IsGrounded && !dropEntity.IsBeingDisposed)
                {
                    Bounds itemBoundingBox = dropEntity.BoundingBox;
                    // The item box is widened by 0.5 on X and Z, and the query uses the item's own
                    // runtime type.
                    itemBoundingBox.Expand(new Vector3(0.5f, 0f, 0.5f));
                    List<IEntity> entities = _collisionEntityService.GetEntitiesWithinAABB(dropEntity.GetType(), itemBoundingBox, EntityChunkList);
                    for (int i = 0; i < entities.Count; i++)
                    {
                        ISingleplayerDroppableItem dropItem = entities[i] as ISingleplayerDroppableItem;
                        if (dropItem != null && dropItem.IsGrounded)
                        {
                            // The merge is queued to the main thread instead of run here, because
                            // CombineItems removes and creates entities and would change
                            // _entitiesDictionary mid-enumeration. The query also returns the item
                            // itself and sees each pair from both sides; CombineItems rejects both
                            // cases.
                            _threadController.AddTask(() => { CombineItems(dropItem, dropEntity); }, Priority.MainThread);
                        }
                    }
                }
                else
                {
                    // Items that fail the grounded check land in this branch too, but they are
                    // only collided if they are also living entities.
                    ILivingEntity livingEntity = singleplayerEntity as ILivingEntity;
                    if (livingEntity != null && livingEntity.Enabled)
                    {
                        Collide(livingEntity);
                    }
                }
            }
        }

        protected virtual void OnEntityRemoved(ISingleplayerEntity entity)
        {
            // The delegate is copied to a local before the null check so the invocation uses a
            // single snapshot of the subscriber list.
            Action<ISingleplayerEntity> handler = EntityRemoved;
            if (handler != null)
                handler(entity);
        }

        /// <summary>
        /// Builds the spawn event by entity type. Each specialised branch returns after sending,
        /// and anything that reaches the end is treated as a mob.
        /// </summary>
        private void AddEntityEvent(ISingleplayerEntity entity)
        {
            EntityType entityType = entity.EntityType;

            if (entityType.Equals(EntityType.Item))
            {
                ISingleplayerDroppableItem singleplayerDroppableItem = (ISingleplayerDroppableItem)entity;
                Vector3 localPosition = Chunk.ToLocalPosition(singleplayerDroppableItem.ChunkPosition, singleplayerDroppableItem.Position);
                MapEntityUpdatedEvent mapEntityUpdatedEvent = EventServiceFactory.CreateMapEntityUpdatedEvent(entity.Id, pMapEntityType.ITEM_ENTITY, singleplayerDroppableItem.ChunkPosition, localPosition, 0f, 0f, false, 0);
                EventServiceFactory.SpecifyItemStack(mapEntityUpdatedEvent, singleplayerDroppableItem.ItemStack);

                if (entity.EntityType == EntityType.Arrow)
                {
                    mapEntityUpdatedEvent.ProtoEvent.entity.metadata = ((ISingleplayerArrow)entity).Metadata;
                }

                // A zero source id means no source, so the field is left unset.
                if (singleplayerDroppableItem.SourceEntityId != 0L)
                {
                    EventServiceFactory.SpecifySourceEntityId(mapEntityUpdatedEvent, singleplayerDroppableItem.SourceEntityId);
                }

                _processEventService.ProcessMapEntityUpdatedEvent(mapEntityUpdatedEvent);
                return;
            }

            entityType = entity.EntityType;

            if (entityType.Equals(EntityType.FallingBlock))
            {
                ISingleplayerFallingBlock singleplayerFallingBlock = (ISingleplayerFallingBlock)entity;
                Vector3 localPosition = Chunk.ToLocalPosition(singleplayerFallingBlock.ChunkPosition, singleplayerFallingBlock.Position);
                MapEntityUpdatedEvent mapEntityUpdatedEvent = EventServiceFactory.CreateMapEntityUpdatedEvent(entity.Id, pMapEntityType.FALLING_BLOCK, singleplayerFallingBlock.ChunkPosition, localPosition, 0f, 0, false, 0);
                // The block data at the falling block's cell is converted with ToTDL and sent as
                // the event metadata.
                mapEntityUpdatedEvent.ProtoEvent.entity.metadata = _map.GetBlockData(singleplayerFallingBlock.Position3I).ToTDL();
                _processEventService.ProcessMapEntityUpdatedEvent(mapEntityUpdatedEvent);
                return;
            }

            entityType = entity.EntityType;

            if (entityType.Equals(EntityType.TNT))
            {
                Vector3 localPosition = Chunk.ToLocalPosition(entity.ChunkPosition, entity.Position);
                MapEntityUpdatedEvent mapEntityUpdatedEvent = EventServiceFactory.CreateMapEntityUpdatedEvent(entity.Id, entity.EntityType.ToPType(), entity.ChunkPosition, localPosition, 0f, 0f, false, 0);
                _processEventService.ProcessMapEntityUpdatedEvent(mapEntityUpdatedEvent);
                return;
            }

            entityType = entity.EntityType;

            if (entityType.Equals(EntityType.Lightning))
            {
                Vector3 localPosition = Chunk.ToLocalPosition(entity.ChunkPosition, entity.Position);
                MapEntityUpdatedEvent mapEntityUpdatedEvent = EventServiceFactory.CreateMapEntityUpdatedEvent(entity.Id, entity.EntityType.ToPType(), entity.ChunkPosition, localPosition, 0f, 0f, false, 0);
                EventServiceFactory.SpecifyLightning(mapEntityUpdatedEvent);
                _processEventService.ProcessMapEntityUpdatedEvent(mapEntityUpdatedEvent);
                return;
            }

            // Projectiles publish their rotation plus projectile data. Arrows and splash potions
            // additionally overwrite the metadata with their own Metadata value.
            if (entity.EntityType == EntityType.Arrow || entity.EntityType == EntityType.Egg || entity.EntityType == EntityType.SplashPotion || entity.EntityType == EntityType.Snowball || entity.EntityType == EntityType.Fireball || entity.EntityType == EntityType.FishingHook || entity.EntityType == EntityType.GhastFireball)
            {
                ISingleplayerProjectileEntity projectileEntity = (ISingleplayerProjectileEntity)entity;
                Vector3 localPosition = Chunk.ToLocalPosition(projectileEntity.ChunkPosition, projectileEntity.Position);
                MapEntityUpdatedEvent mapEntityUpdatedEvent = EventServiceFactory.CreateMapEntityUpdatedEvent(entity.Id, entity.EntityType.ToPType(), projectileEntity.ChunkPosition, localPosition, entity.Rotation.y, entity.Rotation.x, false, 0);
                EventServiceFactory.SpecifyProjectileEntity(mapEntityUpdatedEvent, projectileEntity);

                if (entity.EntityType == EntityType.Arrow)
                {
                    mapEntityUpdatedEvent.ProtoEvent.entity.metadata = ((ISingleplayerArrow)entity).Metadata;
                }

                if (entity.EntityType == EntityType.SplashPotion)
                {
                    mapEntityUpdatedEvent.ProtoEvent.entity.metadata = ((ISingleplayerSplashPotion)entity).Metadata;
                }

                _processEventService.ProcessMapEntityUpdatedEvent(mapEntityUpdatedEvent);
                return;
            }

            IMob mob = entity as IMob;
            pMapEntityType type = entity.EntityType.ToPType();
            Vector3 localPos = Chunk.ToLocalPosition(entity.ChunkPosition, entity.Position);
            // The flag argument is true for skeletons, spiders and zombie pigmen, the same three
            // types that get an inventory specified below.
            MapEntityUpdatedEvent @event = EventServiceFactory.CreateMapEntityUpdatedEvent(entity.Id, type, mob.ChunkPosition, localPos, mob.Rotation.y, mob.Rotation.x, type == pMapEntityType.SKELETON || type == pMapEntityType.SPIDER || type == pMapEntityType.ZOMBIE_PIGMAN, 0L);
            EventServiceFactory.SpecifySkin(@event, mob.SkinId);
            // Maturity is computed against the time controller's current tick count.
            EventServiceFactory.SpecifyMaturity(@event, mob, _toolsService.TimeController.Ticks);

            // Optional traits are added by interface: hunger for ageable entities and owner data
            // for tameable ones. Sheep, creepers and the three inventory types then get their
            // type-specific fields.
            if (entity is IAgeableEntity)
            {
                EventServiceFactory.SpecifyHunger(@event, ((IAgeableEntity)entity).Breeding.IsHunger);
            }

            if (entity is ITameableEntity)
            {
                EventServiceFactory.SpecifyTameOwner(@event, (ITameableEntity)entity);
            }

            if (type == pMapEntityType.SHEEP)
            {
                EventServiceFactory.SpecifySheared(@event, ((ISheep)(entity)).IsSheared);
            }

            if (type == pMapEntityType.CREEPER)
            {
                EventServiceFactory.SpecifyCreeperCharge(@event, ((ICreeper)(entity)).IsCharged);
            }

            if (type == pMapEntityType.SKELETON)
            {
                EventServiceFactory.SpecifySkeletonInventory(@event);
            }

            if (type == pMapEntityType.ZOMBIE_PIGMAN)
            {
                EventServiceFactory.SpecifyZombiePigmanInventory(@event);
            }

            if (type == pMapEntityType.SPIDER)
            {
                EventServiceFactory.SpecifyEmptyMobInventory(@event);
            }

            _processEventService.ProcessMapEntityUpdatedEvent(@event);
        }

        private void Collide(ILivingEntity source)
        {
            Bounds entityBoundingBox = source.BoundingBox;
            // The source box is widened by 0.2 on X and Z, so entities just touching the source
            // also count.
            entityBoundingBox.Expand(new Vector3(0.2f, 0f, 0.2f));
            List<ISingleplayerEntity> entities = GetEntitiesWithinAABBExcludingEntity(source, entityBoundingBox);
            for (int i = 0; i < entities.Count; i++)
            {
                ILivingEntity collideWith = entities[i] as ILivingEntity;
                if (collideWith != null)
                {
                    // CollideWithEntity is called on the source only. Because every enabled living
                    // entity runs this each tick, a touching pair is handled from both sides.
                    source.CollideWithEntity(collideWith);
                }
            }
        }

        private void CombineItems(ISingleplayerDroppableItem dropItem, ISingleplayerDroppableItem entity)
        {
            // Rejects a pair of the same item, and pairs where either item was already removed,
            // for example by an earlier queued merge.
            if (dropItem.Equals(entity) ||
                !_entitiesDictionary.ContainsKey(dropItem.Id) ||
                !_entitiesDictionary.ContainsKey(entity.Id))
            {
                return;
            }

            ItemStack firstStack = ((ISingleplayerDroppableItem)_entitiesDictionary[dropItem.Id]).ItemStack;
            ItemStack secondStack = ((ISingleplayerDroppableItem)_entitiesDictionary[entity.Id]).ItemStack;

            // Items merge only when they match, are stackable and fit in one stack. For example,
            // 40 + 20 with a maximum of 64 becomes 60, while 50 + 20 = 70 stays as two items.
            if (firstStack.IsItemEqual(secondStack, true) && firstStack.IsStackable && (firstStack.StackSize + secondStack.StackSize <= firstStack.MaxStackSize))
            {
                // Each pair is queued twice, once from each side. After the first merge marks the
                // items, the second returns here.
                if (dropItem.IsBeingDisposed)
                {
                    return;
                }

                dropItem.IsBeingDisposed = true;
                entity.IsBeingDisposed = true;

                dropItem.Enabled = false;
                entity.Enabled = false;
                // The count is added to the first stack, and a clone is taken before removal, so
                // the new item holds its own ItemStack object rather than the one held by a
                // removed entity.
                firstStack.IncreaseItemCount(secondStack.StackSize);
                ItemStack newStack = firstStack.Clone();

                RemoveEntity(dropItem.Id);
                RemoveEntity(entity.Id);

                // The merged item appears at the bottom centre of the second item's bounding box,
                // with no source entity.
                Vector3 position = new Vector3(entity.BoundingBox.center.x, entity.BoundingBox.min.y, entity.BoundingBox.center.z);
                CreateDroppableItem(newStack, position);
            }
        }

        private void CreateLightning(Vector3 position)
        {
            // Lightning is a registered entity, so AddEntity publishes it through the lightning
            // branch of AddEntityEvent.
            ISingleplayerLightning lightning = (ISingleplayerLightning)_singleplayerEntityFactory.CreateEntity(EntityType.Lightning);
            lightning.Initialize(MapEntityIdGenerator.NextId, position, 0f, pMapEntityType.LIGHTNING);
            AddEntity(lightning);
        }

        private void ForceRemoveEntity(ISingleplayerEntity entity)
        {
            // Fallback for an entity missing from the list of its current ChunkPosition. It logs
            // the mismatch and removes the entity from the first list found. The loop breaks right
            // after changing the dictionary, so the enumerator is never advanced afterwards. If no
            // list holds the entity, nothing happens.
            foreach (Vector2i chunkPosition in EntityChunkList.Keys)
            {
                if (EntityChunkList[chunkPosition].Contains(entity))
                {
                    SLogger.LogError(SLogger.LogComponents.Mobs, string.Format("Not found entity: {0} in chunk: {1} found in chunk: {2}", entity.Id, entity.ChunkPosition, chunkPosition));
                    EntityChunkList[chunkPosition].Remove(entity);

                    if (EntityChunkList[chunkPosition].Count == 0)
                    {
                        EntityChunkList.Remove(chunkPosition);
                    }
                    break;
                }
            }
        }

        private void GetEntitiesWithinAABBForEntity(ISingleplayerEntity entity, Bounds entityAABB, List<ISingleplayerEntity> boundingBoxesList, Vector2i chunkPosition)
        {
            List<ISingleplayerEntity> entities = EntityChunkList[chunkPosition];
            for (int i = 0; i < entities.Count; i++)
            {
                ISingleplayerEntity targetEntity = entities[i];
                // Skips the querying entity by reference, disabled entities and any entity whose
                // box does not overlap the query box.
                if (!ReferenceEquals(targetEntity, entity) && targetEntity.Enabled && targetEntity.BoundingBox.Overlaps(entityAABB))
                {
                    boundingBoxesList.Add(targetEntity);
                }
            }
        }

        private void OnChunkChanged(Vector2i chunkPosition)
        {
            if (ChunkChanged != null)
            {
                ChunkChanged(chunkPosition);
            }
        }

        private void OnEntityDestroy(ISingleplayerEntity singleplayerEntity, long attackerId)
        {
            if (EntityDestroy != null)
            {
                EntityDestroy(singleplayerEntity, attackerId);
            }
        }

        private void OnEntityTransformChanged(ISingleplayerEntity entity, Vector3 oldPosition)
        {
            Action<ISingleplayerEntity, Vector3> handler = EntityTransformChanged;
            if (handler != null)
                handler(entity, oldPosition);
        }

        private void OnPigKilledByLightning(long id, Vector3 position, float rotation)
        {
            Action<long, Vector3, float> handler = PigKilledByLightning;
            if (handler != null)
                handler(id, position, rotation);
        }

        private void PutFireBlockAt(Vector3i position)
        {
            // Writes block id 51 with metadata 0 through the blocks service, then registers the
            // position with the tick service.
            _blocksProcessService.PutBlockData(51, 0, position);
            _tickBlocksService.AddBlockWithTick(position, true);
        }

        private void RemoveChunkWithoutEntities(Vector2i entityChunkPosition)
        {
            // Assumes the key exists; it is called only after a successful removal from that key's
            // list.
            if (EntityChunkList[entityChunkPosition].Count == 0)
            {
                EntityChunkList.Remove(entityChunkPosition);
            }
        }

        private void RemoveEntityFromChunk(ISingleplayerEntity entity)
        {
            // Uses the entity's current ChunkPosition. If the entity is not in that list, the full
            // scan in ForceRemoveEntity is used instead.
            Vector2i entityChunkPosition = entity.ChunkPosition;
            if (EntityChunkList.ContainsKey(entityChunkPosition))
            {
                if (EntityChunkList[entityChunkPosition].Remove(entity))
                {
                    RemoveChunkWithoutEntities(entityChunkPosition);
                }
                else
                {
                    ForceRemoveEntity(entity);
                }
            }
            else
            {
                ForceRemoveEntity(entity);
            }
        }

        private void SendMapEntityUpdatedEvent(long id, Vector3 position, float yaw, float pitch, ISingleplayerEntity entity, bool isTeleport = false)
        {
            // The position is converted to chunk-local coordinates using the entity's current
            // chunk, even when the position comes from a transform callback.
            Vector3 localPosition = Chunk.ToLocalPosition(entity.ChunkPosition, position);

            try
            {
                pMapEntityType type = entity.EntityType.ToPType();
                MapEntityUpdatedEvent mapEntityUpdatedEvent = EventServiceFactory.CreateMapEntityUpdatedEvent(id, type, entity.ChunkPosition, localPosition, yaw, pitch, false, _toolsService.TimeController.ServerTimeMilliseconds);

                // Items carry their item stack. The listed projectile types carry projectile data,
                // which requires the concrete SingleplayerProjectileEntity class.
                if (type == pMapEntityType.ITEM_ENTITY)
                {
                    ISingleplayerDroppableItem droppableItem = (ISingleplayerDroppableItem)entity;
                    EventServiceFactory.SpecifyItemStack(mapEntityUpdatedEvent, droppableItem.ItemStack);
                }
                else
                {
                    switch (type)
                    {
                        case pMapEntityType.FIREBALL:
                        case pMapEntityType.GHAST_FIREBALL:
                        case pMapEntityType.ARROW:
                        case pMapEntityType.EGG:
                        case pMapEntityType.SNOWBALL:
                        case pMapEntityType.FISHING_HOOK:
                        case pMapEntityType.SPLASH_POTION:
                            SingleplayerProjectileEntity projectileEntity = (SingleplayerProjectileEntity)entity;
                            EventServiceFactory.SpecifyProjectileEntity(mapEntityUpdatedEvent, projectileEntity);
                            break;
                    }
                }

                // The teleport flag and server time are stamped on the event just before it is
                // handed to the process event service.
                mapEntityUpdatedEvent.ProtoEvent.is_teleport = isTeleport;
                mapEntityUpdatedEvent.ProtoEvent.time = _toolsService.TimeController.ServerTimeMilliseconds;
                _processEventService.ProcessMapEntityUpdatedEvent(mapEntityUpdatedEvent);
            }
            catch (ArgumentOutOfRangeException ex)
            {
                SLogger.LogError(SLogger.LogComponents.Mobs, "EntityOnTransformChanged: " + id + " entity: " + entity.EntityType + " message: " + ex.Message);
            }
            catch (Exception ex)
            {
                SLogger.LogException(ex);
            }
        }
    }
}
