// Stand-in for the game's online server: a room (one map) with its chunks and players. Chunks are
// made on first use as flat ground and keep every block put or broken afterwards.
using System.Collections.Generic;
using protocol;

namespace GameServer
{
    public sealed class Room
    {
        public const int ChunkHeight = 128;
        public const int HeightBits = 7;
        public const int GroundHeight = 32;

        public readonly long Id;
        public readonly string Name;
        public readonly pGameMode GameMode;
        public readonly bool IsRentable;
        public readonly Dictionary<ChunkKey, Column> Chunks = new Dictionary<ChunkKey, Column>();
        public readonly List<Player> Players = new List<Player>();

        public Room(long id, string name, pGameMode gameMode, bool isRentable)
        {
            Id = id;
            Name = name;
            GameMode = gameMode;
            IsRentable = isRentable;
        }

        /// <summary>Where new players appear: the middle of chunk 0,0, standing on the ground.</summary>
        public pMapPosition Spawn
        {
            get
            {
                return new pMapPosition
                {
                    chunk_position = new pChunkPosition { x = 0, z = 0 },
                    x = 8.5f,
                    y = GroundHeight,
                    z = 8.5f
                };
            }
        }

        public pRoom ToRoom()
        {
            var room = new pRoom
            {
                id = Id,
                name = Name,
                game_mode = GameMode,
                chunk_height = ChunkHeight,
                online = Players.Count,
                is_rentable = IsRentable,
                server_id = 1,
                is_ready = true
            };
            if (GameMode == pGameMode.CREATIVE)
            {
                // The creative map window lists these and opens on the zone of the player's language.
                var zone = new pSpawnZone { name = "Centre", center = new pChunkPosition { x = 4, z = -4 }, is_forced = false };
                zone.language.Add("en");
                room.spawn_zones.Add(zone);
            }
            RoomHandlers.AddRoom(this, room);
            return room;
        }

        public Column GetChunk(ChunkKey key)
        {
            Column column;
            if (!Chunks.TryGetValue(key, out column))
            {
                column = Column.Flat();
                Chunks.Add(key, column);
            }
            return column;
        }

        /// <summary>The first free block above the ground of a chunk's middle column.</summary>
        public pMapPosition TopOf(ChunkKey key)
        {
            var column = GetChunk(key);
            var y = ChunkHeight - 1;
            while (y > 0 && column.TypeAt(8, y - 1, 8) == 0)
            {
                y--;
            }
            return new pMapPosition
            {
                chunk_position = key.ToChunkPosition(),
                x = 8.5f,
                y = y,
                z = 8.5f
            };
        }

        public Player FindPlayer(long userId)
        {
            foreach (var player in Players)
            {
                if (player.Account.Id == userId)
                {
                    return player;
                }
            }
            return null;
        }
    }

    /// <summary>
    /// The blocks of one chunk, 16 x <see cref="Room.ChunkHeight"/> x 16, stored at the index the
    /// client's block_index uses: y + (z &lt;&lt; HeightBits) + (x &lt;&lt; (HeightBits + 4)).
    /// </summary>
    public sealed class Column
    {
        public const int BlocksCount = 16 * Room.ChunkHeight * 16;
        public const byte Bedrock = 7;
        public const byte Stone = 1;
        public const byte Dirt = 3;
        public const byte Grass = 2;

        private readonly byte[] _types = new byte[BlocksCount];
        private readonly byte[] _data = new byte[BlocksCount];

        public static Column Flat()
        {
            var column = new Column();
            for (var x = 0; x < 16; x++)
            {
                for (var z = 0; z < 16; z++)
                {
                    for (var y = 0; y < Room.GroundHeight; y++)
                    {
                        var type = y == 0 ? Bedrock
                            : y < Room.GroundHeight - 4 ? Stone
                            : y < Room.GroundHeight - 1 ? Dirt
                            : Grass;
                        column._types[Index(x, y, z)] = type;
                    }
                }
            }
            return column;
        }

        public static int Index(int x, int y, int z)
        {
            return y + (z << Room.HeightBits) + (x << (Room.HeightBits + 4));
        }

        public byte TypeAt(int x, int y, int z)
        {
            return _types[Index(x, y, z)];
        }

        public byte TypeAt(int index)
        {
            return _types[index];
        }

        public byte DataAt(int index)
        {
            return _data[index];
        }

        public void Set(int index, byte type, byte data)
        {
            _types[index] = type;
            _data[index] = type == 0 ? (byte) 0 : data;
        }

        /// <summary>
        /// The chunk as pChunkDataEvent.packed_tdls carries it: for each block index in order, the
        /// block's TDL (type | data &lt;&lt; 16 | light &lt;&lt; 24, the client's TDLBlockParser.PackTDL)
        /// as a 4-byte little-endian int. Light is the sky light: 15 above the top solid block of a
        /// column, 0 below it.
        /// </summary>
        public byte[] Pack()
        {
            var packed = new byte[BlocksCount * 4];
            for (var x = 0; x < 16; x++)
            {
                for (var z = 0; z < 16; z++)
                {
                    byte light = 15;
                    for (var y = Room.ChunkHeight - 1; y >= 0; y--)
                    {
                        var index = Index(x, y, z);
                        if (_types[index] != 0)
                        {
                            light = 0;
                        }
                        var offset = index * 4;
                        packed[offset] = _types[index];
                        packed[offset + 2] = _data[index];
                        packed[offset + 3] = light;
                    }
                }
            }
            return packed;
        }
    }
}
