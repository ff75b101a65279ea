/*
 * Describes the map as a grid of chunks spanning MinChunk to MaxChunk around a central chunk. It
 * offers lookups of blocks, block data, glow, light opacity, saved light and material by world
 * coordinates, plus collision and liquid checks against bounds. Room metadata covers owner,
 * rating, rentability and spawn zones. Init takes the chunk range and a maximum look radius.
 * Resize and GetOldChunks both work with new 2D bounds.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using JetBrains.Annotations;
using Planet.Controller.Game;
using Planet.Enums;
using Planet.Model.Map.Block;
using Planet.Model.Map.Block.Material;
using Planet.Tools;
using Planet.Tools.Map;
using UnityEngine;

namespace Planet.Model.Map
{
    public interface IMap
    {
        int BonusChunksRenewRadius { get; }
        Vector2i CentralChunk { get; }
        Grid<IChunk> Chunks { get; }
        bool HasSpawnChunks { get; }
        /// <summary>
        /// HomePoint is a nullable Vector3, so null means no home point is set.
        /// </summary>
        [CanBeNull]
        Vector3? HomePoint { get; set; }
        bool IsMapRentable { get; }
        bool IsOwnedRoom { get; }
        bool IsRoomRated { get; }
        Bounds2i? MapBounds { get; set; }
        int MapSize { get; }
        int MaxBonusChunksCount { get; }
        Vector2i MaxChunk { get; }
        Vector2i MinChunk { get; }
        bool Ready { get; }
        long RoomId { get; }
        long RoomOwnerId { get; }
        int ServerId { get; }
        int Size { get; }
        List<protocol.pSpawnZone> SpawnZones { get; }
        int WorldHeight { get; }

        /// <summary>
        /// Every query has two forms, one taking three ints and one taking a Vector3i, for the same
        /// position.
        /// </summary>
        bool CanBlockSeeTheSky(int x, int y, int z);
        bool CanBlockSeeTheSky(Vector3i position);
        bool CheckAverageLength(int x, int y, int z);
        NeighborChunkStatus CheckIsNeighborChunksReady(Vector2i position);
        void ClearRoomData();
        bool CollidedWithBlocks(Bounds bounds);
        Block.Block GetBlock(int x, int y, int z);
        Block.Block GetBlock(Vector3i position);
        /// <summary>
        /// Unlike the other two overloads, this one takes a block id, not a coordinate.
        /// </summary>
        Block.Block GetBlock(int id);
        BlockData GetBlockData(int x, int y, int z);
        BlockData GetBlockData(Vector3i pos);
        int GetBlockGlowValue(int x, int y, int z); 
        int GetBlockLightOpacity(int x, int y, int z);
        BlockMaterial GetBlockMaterial(int x, int y, int z);
        IChunk GetChunk(Vector2i position);
        IChunk GetChunk(int x, int z);
        IChunk GetChunkInstance(Vector2i chunkPos);
        IChunklet GetChunkletData(Vector3i pos);
        List<Vector2i> GetChunksPositions();
        List<Bounds> GetCollidingBoundingBoxes(Bounds bounds);
        /// <summary>
        /// Takes the new bounds before Resize is called with them, and returns chunk positions as a
        /// list.
        /// </summary>
        List<Vector2i> GetOldChunks(Bounds2i newBounds);
        int GetPrecipitationHeight(Vector3i worldPosition);
        int GetSavedLight(Planet.Enums.LightType lightType, int x, int y, int z);
        Couple<Vector2, Vector2i> GetSpawnZoneCenterAndSize();
        void Init(Vector2i minChunkPos, Vector2i maxChunkPos, int maxLookRadius);
        bool IsAnyLiquid(Bounds bounds);
        bool IsChunkPresent(Vector2i position);
        /// <summary>
        /// checkLookRadius defaults to true, so callers wanting a check against bounds alone must
        /// pass false.
        /// </summary>
        bool IsCorrectChunkPosition(Vector2i position, bool checkLookRadius = true);
        ProcessBlockResult GetMapEditPermission(long forUserId,FriendshipStatus ownerFriendshipStatus);
        bool IsVisibleChunklet(IChunklet chunklet);
        void MarkRoomAsRated(bool isLiked);
        void Resize(Bounds2i newBounds);
        /// <summary>
        /// There are two setters for a block at a world position: SetBlockData and the
        /// lighter-named SetBlockLite, which take their arguments in the same order.
        /// </summary>
        void SetBlockData(BlockData blockData, Vector3i worldPosition);
        void SetBlockLite(BlockData block, Vector3i pos);
        void SetChunk(IChunk chunk);
        void SetLightValue(Planet.Enums.LightType lightType, int x, int y, int z, int lightValue);
        void UpdateRoom(protocol.pRoom room);
    }
}
