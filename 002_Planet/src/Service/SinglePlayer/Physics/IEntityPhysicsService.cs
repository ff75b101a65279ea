/*
 * Declares the singleplayer entity service. It keeps entities grouped by chunk in EntityChunkList
 * and creates each spawned kind: dropped items, falling blocks, arrows, splash potions, thrown
 * entities and TNT. It also answers bounding-box queries and disables or disposes entities per
 * chunk. Removals, destruction, transform changes and chunk changes are reported through events,
 * so listeners subscribe instead of reading return values. IWeatherService.Start receives an
 * instance of this service.
 */
using Planet.Model.Singleplayer.Entity;
using Planet.Tools.Map;
using System;
using System.Collections.Generic;
using UnityEngine;
using Zenjector.Attributes;
using Zenjector.Interface;

namespace Planet.Service.Singleplayer.Physics
{
    [Wrappable]
    public interface IEntityPhysicsService : IReleasable
    {
        event Action<Vector2i> ChunkChanged;
        event Action<ISingleplayerEntity, long> EntityDestroy;
        event Action<ISingleplayerEntity> EntityRemoved;
        event Action<ISingleplayerEntity, Vector3> EntityTransformChanged;
        event Action<long, Vector3, float> PigKilledByLightning;

        /// <summary>
        /// Maps each chunk coordinate to the entities listed under it. The chunk-wide methods below
        /// take the same Vector2i key.
        /// </summary>
        Dictionary<Vector2i, List<ISingleplayerEntity>> EntityChunkList { get; }

        ILivingEntity PlayerEntity { get; }

        void AddEntity(ISingleplayerEntity entity);

        void AddEntityToList(ISingleplayerEntity entity);

        void ChangePositionEntityProcess(ISingleplayerEntity entity);

        bool CheckCollidePlayerWith(Bounds aabb);

        void ClearAggressiveMobEntityByChunk(Vector2i position);

        /// <summary>
        /// sourceEntityId defaults to 0 when no spawning entity is given. The arrow, splash potion
        /// and throwing factories use the same default.
        /// </summary>
        ISingleplayerDroppableItem CreateDroppableItem(Model.Map.Item.ItemStack itemStack, Vector3 position, long sourceEntityId = 0);

        ISingleplayerFallingBlock CreateFallingBlock(Vector3 position, Model.Singleplayer.ItemKey itemKey, int ticks);

        void CreateFireAtPosition(Vector3i position);

        void CreateMapEntityFromBlock(Model.Singleplayer.Map.BlockDecorator blockDecorator, Vector3 position);

        /// <summary>
        /// Takes the same position, velocity, yaw, pitch, source and isStuck parameters as
        /// CreateThrowingEntity, plus an int metadata.
        /// </summary>
        ISingleplayerArrow CreateSingleplayerArrow(int metadata, Enums.EntityType type, Vector3 position, Vector3 velocity,
            float yaw, float pitch, long sourceEntityId = 0, bool isStuck = false);

        ISingleplayerSplashPotion CreateSplashPotion(int metadata, Vector3 position, Vector3 velocity, long sourceEntityId = 0);

        ISingleplayerEntity CreateThrowingEntity(Enums.EntityType type, Vector3 position, Vector3 velocity, float yaw, float pitch, long sourceEntityId = 0, bool isStuck = false);

        ISingleplayerTNT CreateTNT(Vector3 position);

        void DisableEntitiesInChunk(Vector2i position);

        void DisposeEntityOnChunk(Vector2i position);

        /// <summary>
        /// Takes the searched type as a runtime Type. It returns Model.Entity.IEntity rather than
        /// ISingleplayerEntity.
        /// </summary>
        Model.Entity.IEntity FindNearestEntityWithinAABB(Type classType, Bounds aabb, ISingleplayerEntity entity);

        List<ISingleplayerEntity> GetEntitiesWithinAABBExcludingEntity(ISingleplayerEntity entity, Bounds entityAABB);

        ISingleplayerEntity GetEntity(long id);

        bool HasEntityOnChunk(Vector2i chunkPosition);

        void HitEntity(Vector2i chunkPosition, long entityId, int damage,
            Model.Singleplayer.Entity.Player.ISingleplayerPlayer singleplayerPlayer);

        /// <summary>
        /// Takes a list of chunk coordinates, so several chunks are marked in one call.
        /// </summary>
        void MarkEntityToDispose(List<Vector2i> position);

        /// <summary>
        /// sendEvent defaults to true when omitted.
        /// </summary>
        void RemoveEntity(long id, bool sendEvent = true);

        void StrikeLightning(Vector3i position, int lightningDamageRadius);

        void TeleportEntity(ILivingEntity entity);
    }
}
