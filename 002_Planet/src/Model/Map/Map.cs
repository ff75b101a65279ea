using System.Collections.Generic;
using System.Linq;
using Planet.Controller.Game;
using Planet.Enums;
using Planet.Model.Map.Block;
using Planet.Model.Map.Block.Material;
using Planet.Tools;
using Planet.Tools.Extensions;
using Planet.Tools.Map;
using protocol;
using UnityEngine;

namespace Planet.Model.Map
{
    /// <summary>
    /// The loaded world map: a grid of chunks around the player, from MinChunk to MaxChunk
    /// inclusive, and the room it belongs to. Positions outside the loaded chunks read as stub
    /// blocks in a stub chunk, which count as solid and ignore writes.
    /// </summary>
    public class Map : IMap
    {
        /// <summary>
        /// How many chunklets stack up in one chunk column: the world height over the chunklet
        /// height, for example 128 / 16 = 8. It follows Chunk.InitHeight.
        /// </summary>
        public static int MaxChunkletY => Chunk.SIZE_Y >> Chunklet.SizeYBits;

        /// <summary>
        /// One above the highest block: y runs from 0 to MaxBlockY - 1.
        /// </summary>
        public static int MaxBlockY => Chunk.SIZE_Y;

        /// <summary>
        /// The height chunks have until a room names its own (Chunk's first height).
        /// </summary>
        private const int DefaultWorldHeight = 128;
        private const byte MaxLight = 15;
        private const char RatedRoomIdsSeparator = ',';

        private static readonly IChunk Stub = new StubChunk(Vector2i.Zero);

        private readonly IBlockSet _blockSet;
        private int _maxLookRadius;
        private pRoom _room;

        public Map(IBlockSet blockSet)
        {
            _blockSet = blockSet;
            SpawnZones = new List<pSpawnZone>();
            // Blocks ask the map about their neighbours, so they get it as soon as it exists.
            _blockSet.SetMap(this);
        }

        public int BonusChunksRenewRadius => _room?.bonus_chunks_scan_radius ?? 0;

        /// <summary>
        /// The middle of the loaded square.
        /// </summary>
        public Vector2i CentralChunk => Chunks == null
            ? Vector2i.Zero
            : new Vector2i((Chunks.MinX + Chunks.MaxX - 1) >> 1, (Chunks.MinZ + Chunks.MaxZ - 1) >> 1);

        public Grid<IChunk> Chunks { get; private set; }

        public bool HasSpawnChunks => SpawnZones != null && SpawnZones.Count > 0;

        public Vector3? HomePoint { get; set; }

        public bool IsMapRentable => _room != null && _room.is_rentable;

        /// <summary>
        /// A room a player owns (created by a player) rather than a server's public map.
        /// </summary>
        public bool IsOwnedRoom => _room != null && _room.owner_id != 0;

        /// <summary>
        /// Whether this player has rated the room; the rated rooms are kept in the preferences.
        /// </summary>
        public bool IsRoomRated => GetRatedRoomIds().Contains(RoomId.ToString());

        public Bounds2i? MapBounds { get; set; }

        public int MapSize => _room?.map_size ?? 0;

        public int MaxBonusChunksCount => _room?.max_bonus_chunks ?? 0;

        public Vector2i MaxChunk => Chunks == null ? Vector2i.Zero : new Vector2i(Chunks.MaxX - 1, Chunks.MaxZ - 1);

        public Vector2i MinChunk => Chunks == null ? Vector2i.Zero : new Vector2i(Chunks.MinX, Chunks.MinZ);

        /// <summary>
        /// Set up by Init, until the room data is cleared.
        /// </summary>
        public bool Ready => Chunks != null;

        public long RoomId => _room?.id ?? 0;

        public long RoomOwnerId => _room?.owner_id ?? 0;

        public int ServerId => _room?.server_id ?? 0;

        /// <summary>
        /// The most chunks the map holds at once: the square of the largest look radius, or of
        /// the loaded area if that is larger.
        /// </summary>
        public int Size
        {
            get
            {
                var side = 2 * _maxLookRadius + 1;
                var loaded = Chunks == null ? 0 : (Chunks.MaxX - Chunks.MinX) * (Chunks.MaxZ - Chunks.MinZ);
                return Mathf.Max(side * side, loaded);
            }
        }

        public List<pSpawnZone> SpawnZones { get; private set; }

        /// <summary>
        /// The map's own height: its room's chunk height (a single-player world's room carries the
        /// level's height), or the default while the room names none.
        /// </summary>
        public int WorldHeight => _room != null && _room.chunk_height > 0 ? _room.chunk_height : DefaultWorldHeight;

        public bool CanBlockSeeTheSky(int x, int y, int z)
        {
            return CanBlockSeeTheSky(new Vector3i(x, y, z));
        }

        public bool CanBlockSeeTheSky(Vector3i position)
        {
            var chunk = GetChunk(Chunk.ToChunkPosition(position));
            if (chunk.IsStub)
            {
                return position.Y >= WorldHeight;
            }

            return chunk.CanBlockSeeTheSky(Chunk.ToLocalPosition(position));
        }

        /// <summary>
        /// Whether the block there is a full opaque cube, which an item stuck in it is pushed out
        /// of; unloaded blocks inside the world height count as such.
        /// </summary>
        public bool CheckAverageLength(int x, int y, int z)
        {
            var blockData = GetBlockData(x, y, z);
            if (blockData.IsStub)
            {
                return y < WorldHeight;
            }

            var block = _blockSet[blockData.Id];
            return block != null && block.IsNormalCube;
        }

        /// <summary>
        /// A chunk can be edited once its eight neighbours are loaded; on a bounded map a chunk
        /// whose neighbour lies beyond the border is a border chunk and is never edited.
        /// </summary>
        public NeighborChunkStatus CheckIsNeighborChunksReady(Vector2i position)
        {
            var result = NeighborChunkStatus.AllChunksReady;
            for (var x = -1; x <= 1; x++)
            {
                for (var z = -1; z <= 1; z++)
                {
                    var neighbour = position + new Vector2i(x, z);
                    if (MapBounds.HasValue && !MapBounds.Value.Contains(neighbour))
                    {
                        return NeighborChunkStatus.BorderMap;
                    }

                    var chunk = GetChunkInstance(neighbour);
                    if (chunk == null || chunk.IsDisposed || !chunk.IsReady)
                    {
                        result = NeighborChunkStatus.NotAllChunkReady;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Forgets the room and drops the chunk grid; Init sets the map up again.
        /// </summary>
        public void ClearRoomData()
        {
            _room = null;
            SpawnZones = new List<pSpawnZone>();
            HomePoint = null;
            MapBounds = null;
            Chunks = null;
        }

        public bool CollidedWithBlocks(Bounds bounds)
        {
            var collided = false;
            ForEachBlock(bounds, true, (x, y, z, blockData, block) =>
            {
                if (blockData.IsStub)
                {
                    collided |= y < WorldHeight && new Bounds(new Vector3(x + 0.5f, y + 0.5f, z + 0.5f), Vector3.one).Overlaps(bounds);
                }
                else if (block != null && block.HasCollision(x, y, z, blockData, bounds))
                {
                    collided = true;
                }

                return !collided;
            });
            return collided;
        }

        public Block.Block GetBlock(int x, int y, int z)
        {
            return _blockSet[GetBlockData(x, y, z).Id];
        }

        public Block.Block GetBlock(Vector3i position)
        {
            return GetBlock(position.X, position.Y, position.Z);
        }

        public Block.Block GetBlock(int id)
        {
            return _blockSet[id];
        }

        /// <summary>
        /// Unloaded chunks and heights outside the world give the stub block.
        /// </summary>
        public BlockData GetBlockData(int x, int y, int z)
        {
            var chunk = GetChunk(Chunk.ToChunkPosition(x, z));
            var local = Chunk.ToLocalPosition(x, y, z);
            return chunk.GetBlockData(local.X, local.Y, local.Z);
        }

        public BlockData GetBlockData(Vector3i pos)
        {
            return GetBlockData(pos.X, pos.Y, pos.Z);
        }

        /// <summary>
        /// The light a block gives off, 0 for blocks that do not glow.
        /// </summary>
        public int GetBlockGlowValue(int x, int y, int z)
        {
            byte glow;
            return BlockSet.Luminous.TryGetValue(GetBlockData(x, y, z).Id, out glow) ? glow : 0;
        }

        /// <summary>
        /// How much light the block takes away; unloaded blocks let none through.
        /// </summary>
        public int GetBlockLightOpacity(int x, int y, int z)
        {
            var blockData = GetBlockData(x, y, z);
            if (blockData.IsStub)
            {
                return MaxLight;
            }

            var block = _blockSet[blockData.Id];
            return block != null ? block.LightOpacity : 0;
        }

        public BlockMaterial GetBlockMaterial(int x, int y, int z)
        {
            var block = GetBlock(x, y, z);
            return block != null ? block.Material : BlockMaterial.Air;
        }

        /// <summary>
        /// The loaded chunk at the position, or the stub chunk when it is not loaded (yet).
        /// </summary>
        public IChunk GetChunk(Vector2i position)
        {
            var chunk = GetChunkInstance(position);
            return chunk != null && !chunk.IsDisposed ? chunk : Stub;
        }

        public IChunk GetChunk(int x, int z)
        {
            return GetChunk(new Vector2i(x, z));
        }

        /// <summary>
        /// The chunk object held at the position, loaded or not; null when there is none.
        /// </summary>
        public IChunk GetChunkInstance(Vector2i chunkPos)
        {
            return Chunks?.Get(chunkPos);
        }

        public IChunklet GetChunkletData(Vector3i pos)
        {
            var chunk = GetChunk(pos.X, pos.Z);
            if (chunk.IsStub || pos.Y < 0 || pos.Y >= MaxChunkletY)
            {
                return new StubChunklet(pos);
            }

            var chunklets = chunk.Chunklets;
            return chunklets != null ? chunklets[pos.Y] : new StubChunklet(pos);
        }

        public List<Vector2i> GetChunksPositions()
        {
            var positions = new List<Vector2i>();
            if (Chunks == null)
            {
                return positions;
            }

            foreach (var column in Chunks.GridArray)
            {
                foreach (var chunk in column)
                {
                    if (chunk != null)
                    {
                        positions.Add(chunk.Position);
                    }
                }
            }

            return positions;
        }

        public List<Bounds> GetCollidingBoundingBoxes(Bounds bounds)
        {
            var boxes = new List<Bounds>();
            ForEachBlock(bounds, true, (x, y, z, blockData, block) =>
            {
                if (blockData.IsStub && y < WorldHeight)
                {
                    var box = new Bounds(new Vector3(x + 0.5f, y + 0.5f, z + 0.5f), Vector3.one);
                    if (box.Overlaps(bounds))
                    {
                        boxes.Add(box);
                    }
                }
                else if (block != null)
                {
                    block.AddCollisionBoxesToList(x, y, z, blockData, bounds, boxes);
                }

                return true;
            });
            return boxes;
        }

        /// <summary>
        /// Each stage of the room's edit privilege: the owner always edits, friends when the room
        /// lets friends edit, everybody when it lets all.
        /// </summary>
        public ProcessBlockResult GetMapEditPermission(long forUserId, FriendshipStatus ownerFriendshipStatus)
        {
            if (!IsOwnedRoom || RoomOwnerId == forUserId)
            {
                return ProcessBlockResult.Success;
            }

            switch (_room.edit_privilege)
            {
                case pMapPrivilege.ALL:
                    return ProcessBlockResult.Success;
                case pMapPrivilege.FRIENDS:
                    return ownerFriendshipStatus == FriendshipStatus.Approved
                        ? ProcessBlockResult.Success
                        : ProcessBlockResult.EditMapAllowedOnlyForFriends;
                default:
                    return ProcessBlockResult.EditMapForbidden;
            }
        }

        public List<Vector2i> GetOldChunks(Bounds2i newBounds)
        {
            return GetChunksPositions().Where(position => !newBounds.Contains(position)).ToList();
        }

        public int GetPrecipitationHeight(Vector3i worldPosition)
        {
            var chunk = GetChunk(Chunk.ToChunkPosition(worldPosition));
            var local = Chunk.ToLocalPosition(worldPosition);
            return chunk.PrecipitationHeightMap[local.X][local.Z];
        }

        /// <summary>
        /// Above the world the sky light is full; unloaded blocks give the stub block's light.
        /// </summary>
        public int GetSavedLight(LightType lightType, int x, int y, int z)
        {
            if (lightType == LightType.Sky && y >= WorldHeight)
            {
                return MaxLight;
            }

            var blockData = GetBlockData(x, y, z);
            return lightType == LightType.Sky ? blockData.SkyLight : blockData.BlockLight;
        }

        /// <summary>
        /// The middle of the first spawn zone on the ground, in world units, and its size in
        /// blocks: each zone is one chunk around its centre chunk.
        /// </summary>
        public Couple<Vector2, Vector2i> GetSpawnZoneCenterAndSize()
        {
            if (!HasSpawnChunks)
            {
                return new Couple<Vector2, Vector2i>(Vector2.zero, Vector2i.Zero);
            }

            var centre = (Vector2i) SpawnZones[0].center;
            var min = Chunk.ToWorldPosition(centre, Vector3i.Zero);
            return new Couple<Vector2, Vector2i>(new Vector2(min.X + Chunk.SIZE_X * 0.5f, min.Z + Chunk.SIZE_Z * 0.5f),
                new Vector2i(Chunk.SIZE_X, Chunk.SIZE_Z));
        }

        public void Init(Vector2i minChunkPos, Vector2i maxChunkPos, int maxLookRadius)
        {
            _maxLookRadius = maxLookRadius;
            Chunks = new Grid<IChunk>(minChunkPos, maxChunkPos + new Vector2i(1, 1));
        }

        public bool IsAnyLiquid(Bounds bounds)
        {
            var liquid = false;
            ForEachBlock(bounds, false, (x, y, z, blockData, block) =>
            {
                liquid = block != null && block.Material.IsLiquid;
                return !liquid;
            });
            return liquid;
        }

        public bool IsChunkPresent(Vector2i position)
        {
            var chunk = GetChunkInstance(position);
            return chunk != null && !chunk.IsDisposed && chunk.Blocks != null;
        }

        /// <summary>
        /// Inside the map's border, if it has one, and, when checkLookRadius is set, inside the
        /// loaded square.
        /// </summary>
        public bool IsCorrectChunkPosition(Vector2i position, bool checkLookRadius = true)
        {
            if (MapBounds.HasValue && !MapBounds.Value.Contains(position))
            {
                return false;
            }

            return !checkLookRadius || (Chunks != null && Chunks.Contains(position));
        }

        /// <summary>
        /// A chunklet shows something unless it is empty, or solid and shut in by solid
        /// chunklets on all six sides.
        /// </summary>
        public bool IsVisibleChunklet(IChunklet chunklet)
        {
            if (chunklet == null || chunklet.IsStub || chunklet.IsDisposed || chunklet.IsAllBLocksEmpty)
            {
                return false;
            }

            if (!chunklet.IsSolid)
            {
                return true;
            }

            foreach (var direction in Vector3i.Directions)
            {
                var neighbour = GetChunkletData(chunklet.Position + direction);
                if (neighbour.IsStub || !neighbour.IsSolid)
                {
                    return true;
                }
            }

            return false;
        }

        public void MarkRoomAsRated(bool isLiked)
        {
            var rated = GetRatedRoomIds();
            if (rated.Contains(RoomId.ToString()))
            {
                return;
            }

            rated.Add(RoomId.ToString());
            PlayerPrefs.SetString(Constants.Prefs.RatedRoomIds, string.Join(RatedRoomIdsSeparator.ToString(), rated));
            PlayerPrefs.Save();
        }

        public void Resize(Bounds2i newBounds)
        {
            if (Chunks == null)
            {
                Chunks = new Grid<IChunk>(newBounds.Min, newBounds.Max + new Vector2i(1, 1));
                return;
            }

            Chunks.Resize(newBounds.Min, newBounds.Max + new Vector2i(1, 1));
        }

        public void SetBlockData(BlockData blockData, Vector3i worldPosition)
        {
            var chunk = GetChunk(Chunk.ToChunkPosition(worldPosition));
            chunk.SetBlockData(blockData, Chunk.ToLocalPosition(worldPosition));
        }

        public void SetBlockLite(BlockData block, Vector3i pos)
        {
            var chunk = GetChunk(Chunk.ToChunkPosition(pos));
            var local = Chunk.ToLocalPosition(pos);
            chunk.SetBlockLite(block, local.X, local.Y, local.Z);
        }

        /// <summary>
        /// Puts the chunk in the grid at its position; a chunk outside the loaded square is not
        /// kept.
        /// </summary>
        public void SetChunk(IChunk chunk)
        {
            if (Chunks != null && Chunks.Contains(chunk.Position))
            {
                Chunks.Set(chunk.Position, chunk);
            }
        }

        public void SetLightValue(LightType lightType, int x, int y, int z, int lightValue)
        {
            var chunk = GetChunk(Chunk.ToChunkPosition(x, z));
            if (chunk.IsStub)
            {
                return;
            }

            var local = Chunk.ToLocalPosition(x, y, z);
            var blockData = chunk.GetBlockData(local.X, local.Y, local.Z);
            if (blockData.IsStub)
            {
                return;
            }

            if (lightType == LightType.Sky)
            {
                blockData.SkyLight = (byte) lightValue;
            }
            else
            {
                blockData.BlockLight = (byte) lightValue;
            }

            chunk.SetBlockLite(blockData, local.X, local.Y, local.Z);
        }

        /// <summary>
        /// Takes the room's data; its chunk height becomes the world height.
        /// </summary>
        public void UpdateRoom(pRoom room)
        {
            _room = room;
            SpawnZones = room.spawn_zones ?? new List<pSpawnZone>();
            if (room.chunk_height > 0)
            {
                Chunk.InitHeight(room.chunk_height);
            }
        }

        /// <summary>
        /// Calls action for every block the bounds touch until it answers false; with
        /// withCellsBelow the cells one below the bounds as well.
        /// </summary>
        private void ForEachBlock(Bounds bounds, bool withCellsBelow, System.Func<int, int, int, BlockData, Block.Block, bool> action)
        {
            var minX = Mathf.FloorToInt(bounds.min.x);
            var minY = Mathf.FloorToInt(bounds.min.y);
            var minZ = Mathf.FloorToInt(bounds.min.z);
            var maxX = Mathf.FloorToInt(bounds.max.x);
            var maxY = Mathf.FloorToInt(bounds.max.y);
            var maxZ = Mathf.FloorToInt(bounds.max.z);
            // Fences and walls reach half a block above their cell, so for collisions the cells
            // below the bounds are looked at too.
            for (var x = minX; x <= maxX; x++)
            {
                for (var z = minZ; z <= maxZ; z++)
                {
                    for (var y = withCellsBelow ? minY - 1 : minY; y <= maxY; y++)
                    {
                        var blockData = GetBlockData(x, y, z);
                        if (!action(x, y, z, blockData, blockData.IsStub ? null : _blockSet[blockData.Id]))
                        {
                            return;
                        }
                    }
                }
            }
        }

        private static List<string> GetRatedRoomIds()
        {
            var value = PlayerPrefs.GetString(Constants.Prefs.RatedRoomIds, string.Empty);
            return value.Split(new[] { RatedRoomIdsSeparator }, System.StringSplitOptions.RemoveEmptyEntries).ToList();
        }
    }
}
