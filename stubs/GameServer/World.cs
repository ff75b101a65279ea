// Stand-in for the game's online server: the state it keeps in memory (accounts, sessions, rooms
// and the players on them). Nothing is persisted; a new Start begins with an empty world.
using System;
using System.Collections.Generic;
using protocol;

namespace GameServer
{
    public sealed class Account
    {
        public long Id;
        public string AuthKey;
        public pCredentialsType Type;
        public string DeviceId;
        public string Email;
        public string Password;
        public string FacebookId;
        public string Nickname;
        public long Skin;
        public string FcmId;
        public bool? Gender;
        public int Age;
        public string Language;
        public bool IsAway;
        public long Coins;

        /// <summary>Secret of the live session; 0 when logged out.</summary>
        public long SessionSecret;

        /// <summary>The connection the session runs on; null while the client is away.</summary>
        public Session Session;

        /// <summary>The player on a map, or null when not on one.</summary>
        public Player Player;

        public pUser ToUser()
        {
            var user = new pUser
            {
                id = Id,
                nickname = Nickname,
                skin = Skin,
                server_id = 1,
                age = Age
            };
            if (!string.IsNullOrEmpty(Language))
            {
                user.language = Language;
            }
            if (!string.IsNullOrEmpty(FcmId))
            {
                user.fcm_id = FcmId;
            }
            if (Gender.HasValue)
            {
                user.gender = Gender.Value;
            }
            if (Player != null)
            {
                user.room = Player.Room.ToRoom();
            }
            return user;
        }

        public pUserAccount ToUserAccount()
        {
            var userAccount = new pUserAccount
            {
                user = ToUser(),
                coins = Coins,
                max_owned_rooms_count = 3
            };
            StoreHandlers.AddAccount(this, userAccount);
            return userAccount;
        }
    }

    public sealed class Player
    {
        public Account Account;
        public Room Room;
        public pMapPosition Position;
        public pMapPosition Home;
        public bool IsActive = true;
        public readonly HashSet<ChunkKey> SubscribedChunks = new HashSet<ChunkKey>();

        /// <summary>
        /// The player as others see it. The own copy carries the (empty) inventory; another's copy
        /// carries one stack, the item in hand (an empty item, type 0): the client takes the first
        /// stack of another's inventory as the item in hand and the rest as armour, and the players
        /// list and the user info window read the item's type.
        /// </summary>
        public pPlayer ToPlayer(bool own = false)
        {
            return new pPlayer
            {
                user = Account.ToUser(),
                position = Copy(Position),
                home = Copy(Home),
                inventory = own ? new pInventory() : new pInventory { item_stacks = { new pItemStack { item = new pItem() } } },
                health = 20,
                food_points = 20
            };
        }

        public static pMapPosition Copy(pMapPosition position)
        {
            return new pMapPosition
            {
                chunk_position = new pChunkPosition { x = position.chunk_position.x, z = position.chunk_position.z },
                x = position.x,
                y = position.y,
                z = position.z,
                pitch = position.pitch,
                yaw = position.yaw
            };
        }
    }

    public readonly struct ChunkKey : IEquatable<ChunkKey>
    {
        public readonly int X;
        public readonly int Z;

        public ChunkKey(int x, int z)
        {
            X = x;
            Z = z;
        }

        public ChunkKey(pChunkPosition position) : this(position.x, position.z)
        {
        }

        public pChunkPosition ToChunkPosition()
        {
            return new pChunkPosition { x = X, z = Z };
        }

        public bool Equals(ChunkKey other)
        {
            return X == other.X && Z == other.Z;
        }

        public override bool Equals(object obj)
        {
            return obj is ChunkKey other && Equals(other);
        }

        public override int GetHashCode()
        {
            return X * 73856093 ^ Z * 19349663;
        }

        public override string ToString()
        {
            return X + "," + Z;
        }
    }

    /// <summary>
    /// Everything the server knows. Handlers run one at a time under <see cref="Sync"/>.
    /// </summary>
    public sealed class World
    {
        public readonly object Sync = new object();
        public readonly Dictionary<long, Account> Accounts = new Dictionary<long, Account>();
        public readonly Dictionary<long, Room> Rooms = new Dictionary<long, Room>();
        public readonly Random Random = new Random();
        private long _nextAccountId = 1000;

        public World()
        {
            // The public rooms the bundled configuration's modes name.
            AddRoom(new Room(1, "Creative", pGameMode.CREATIVE, true));
            AddRoom(new Room(2, "Survival", pGameMode.SURVIVAL, false));
            AddRoom(new Room(3, "Creative", pGameMode.CREATIVE, false));
        }

        public void AddRoom(Room room)
        {
            Rooms[room.Id] = room;
        }

        public Account CreateAccount(pCredentialsType type)
        {
            var account = new Account
            {
                Id = ++_nextAccountId,
                Type = type,
                AuthKey = NewSecret().ToString("x")
            };
            Accounts.Add(account.Id, account);
            return account;
        }

        public Account FindByNickname(string nickname)
        {
            foreach (var account in Accounts.Values)
            {
                if (string.Equals(account.Nickname, nickname, StringComparison.OrdinalIgnoreCase))
                {
                    return account;
                }
            }
            return null;
        }

        public Account FindByEmail(string email)
        {
            foreach (var account in Accounts.Values)
            {
                if (account.Email != null && string.Equals(account.Email, email, StringComparison.OrdinalIgnoreCase))
                {
                    return account;
                }
            }
            return null;
        }

        public long NewSecret()
        {
            var bytes = new byte[8];
            Random.NextBytes(bytes);
            return BitConverter.ToInt64(bytes, 0) & long.MaxValue | 1;
        }
    }
}
