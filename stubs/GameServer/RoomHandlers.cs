// Stand-in for the game's online server: owned rooms (create, edit, delete, the room lists, search,
// rating) and the privileges that let other players join an owned room or change its blocks. Owned
// rooms are rooms of the world like the public ones; what makes them owned is kept here per world.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using protocol;

namespace GameServer
{
    /// <summary>What the server keeps of a room a player created.</summary>
    public sealed class OwnedRoom
    {
        public long OwnerId;
        public string Name;
        public pMapPrivilege JoinPrivilege;
        public pMapPrivilege EditPrivilege;
        public int TemplateId;
        public DateTime CreatedAt;
        public long Visits;

        /// <summary>Each player's rating of the room; a positive rating is a like.</summary>
        public readonly Dictionary<long, int> Ratings = new Dictionary<long, int>();

        public long Likes => Ratings.Values.Count(r => r > 0);
    }

    public static class RoomHandlers
    {
        /// <summary>How many rooms an account may own (the account's max_owned_rooms_count).</summary>
        public const int MaxOwnedRooms = 3;

        public const int MaxRoomNameLength = 24;

        /// <summary>Days a room is kept after it was created (shown as days_till_expiration).</summary>
        public const int RoomLifetimeDays = 30;

        /// <summary>How many rooms a list or a search answers with.</summary>
        public const int MaxListedRooms = 50;

        private const long FirstOwnedRoomId = 100;

        /// <summary>The templates a new room may start from (all flat ground here).</summary>
        public static readonly pMapTemplate[] Templates =
        {
            new pMapTemplate { id = 1, name = "Flat" },
            new pMapTemplate { id = 2, name = "Plain" }
        };

        private sealed class State
        {
            public readonly Dictionary<long, OwnedRoom> Rooms = new Dictionary<long, OwnedRoom>();

            /// <summary>The mode (configuration mode id) each player's client joined its map in.</summary>
            public readonly Dictionary<long, int> ClientModes = new Dictionary<long, int>();

            public long NextId = FirstOwnedRoomId;
        }

        private static readonly ConditionalWeakTable<World, State> States = new ConditionalWeakTable<World, State>();

        private static State Current => States.GetValue(Server.World, w => new State());

        private static World World => Server.World;

        public static void Register(IDictionary<pMessage.Type, Handler> handlers)
        {
            handlers[pMessage.Type.CREATE_ROOM_ACTION] = CreateRoom;
            handlers[pMessage.Type.EDIT_ROOM_ACTION] = EditRoom;
            handlers[pMessage.Type.DELETE_ROOM_ACTION] = DeleteRoom;
            handlers[pMessage.Type.LIST_ROOMS_ACTION] = ListRooms;
            handlers[pMessage.Type.FIND_ROOMS_ACTION] = FindRooms;
            handlers[pMessage.Type.RATE_ROOM_ACTION] = RateRoom;
        }

        /// <summary>The owned-rooms part of the protocol settings: the templates of new rooms.</summary>
        public static void AddSettings(pProtocolSettings settings)
        {
            settings.owned_room_templates.AddRange(Templates);
        }

        /// <summary>
        /// The owned room's part of pRoom: owner, name, privileges, template and ratings. A public
        /// room is open to all (the client reads an unset privilege as OWNER: no teleport to a friend there).
        /// </summary>
        public static void AddRoom(Room room, pRoom message)
        {
            var owned = Find(room.Id);
            if (owned == null)
            {
                message.join_privilege = pMapPrivilege.ALL;
                message.edit_privilege = pMapPrivilege.ALL;
                return;
            }
            message.name = owned.Name;
            message.owner_id = owned.OwnerId;
            message.join_privilege = owned.JoinPrivilege;
            message.edit_privilege = owned.EditPrivilege;
            message.template_id = owned.TemplateId;
            message.likes = owned.Likes;
            message.visits = owned.Visits;
            message.days_till_expiration = Math.Max(0, RoomLifetimeDays - (int) (DateTime.UtcNow - owned.CreatedAt).TotalDays);
        }

        /// <summary>The owned room with this id, or null for a public room or none.</summary>
        public static OwnedRoom Find(long roomId)
        {
            OwnedRoom owned;
            return Current.Rooms.TryGetValue(roomId, out owned) ? owned : null;
        }

        /// <summary>
        /// Null when the account may join the room, else the reason it may not. A room's owner always
        /// may; others need the join privilege ALL, or FRIENDS and an approved friendship with the
        /// owner. A join let through counts as a visit and keeps the client's mode.
        /// </summary>
        public static ActionError? CheckJoin(Account account, Room room, pJoinMapAction action)
        {
            var owned = Find(room.Id);
            if (owned != null)
            {
                if (!MayJoin(account, owned))
                {
                    return ActionError.NoAccess;
                }
                if (account.Id != owned.OwnerId)
                {
                    owned.Visits++;
                }
            }
            if (action.client_modeSpecified)
            {
                Current.ClientModes[account.Id] = action.client_mode;
            }
            else
            {
                Current.ClientModes.Remove(account.Id);
            }
            return null;
        }

        /// <summary>Tells the joined player of its rented chunks and its friends where it is.</summary>
        public static void Joined(Player player)
        {
            RentHandlers.SendRentedChunks(player);
            FriendHandlers.Changed(player.Account);
        }

        /// <summary>The configuration mode the account's client plays its map in, if it said.</summary>
        public static int? ClientMode(Account account)
        {
            int mode;
            return account.Player != null && Current.ClientModes.TryGetValue(account.Id, out mode) ? mode : (int?) null;
        }

        /// <summary>
        /// Null when the player may change a block of the chunk, else the reason it may not: the
        /// owned room's edit privilege, then a chunk rented by someone else.
        /// </summary>
        public static ActionError? CheckPutBlock(Player player, ChunkKey chunk)
        {
            var owned = Find(player.Room.Id);
            if (owned != null && !IsGranted(owned.EditPrivilege, player.Account, owned.OwnerId))
            {
                return ActionError.NoAccess;
            }
            return RentHandlers.CheckPutBlock(player, chunk);
        }

        private static bool MayJoin(Account account, OwnedRoom owned)
        {
            return IsGranted(owned.JoinPrivilege, account, owned.OwnerId);
        }

        private static bool IsGranted(pMapPrivilege privilege, Account account, long ownerId)
        {
            if (account.Id == ownerId)
            {
                return true;
            }
            switch (privilege)
            {
                case pMapPrivilege.OWNER:
                    return false;
                case pMapPrivilege.FRIENDS:
                    return FriendHandlers.AreFriends(account.Id, ownerId);
                default:
                    return true;
            }
        }

        private static void CreateRoom(Session session, pMessage message)
        {
            var account = session.Account;
            var requested = message.create_room_action.room;
            if (account == null || requested == null)
            {
                session.Send(Events.ActionFailed(message.type, ActionError.UserNotLoggedIn));
                return;
            }
            var name = CheckName(requested.name);
            if (name == null || requested.game_mode != pGameMode.SURVIVAL && requested.game_mode != pGameMode.CREATIVE
                || Templates.All(t => t.id != requested.template_id))
            {
                session.Send(Events.ActionFailed(message.type, ActionError.InvalidInput));
                return;
            }
            if (Current.Rooms.Values.Count(r => r.OwnerId == account.Id) >= MaxOwnedRooms)
            {
                session.Send(Events.ActionFailed(message.type, ActionError.MapCountReachedCurrentLimit));
                return;
            }

            var room = Create(account, name, requested.game_mode, requested.template_id, requested.join_privilege, requested.edit_privilege);
            session.Send(new pMessage
            {
                type = pMessage.Type.ROOM_CREATED_EVENT,
                room_created_event = new pRoomCreatedEvent { room = room.ToRoom() }
            });
        }

        /// <summary>A new room of the world owned by the account (a player's created room).</summary>
        public static Room Create(Account owner, string name, pGameMode gameMode, int templateId, pMapPrivilege join, pMapPrivilege edit)
        {
            var room = new Room(Current.NextId++, name, gameMode, false);
            Current.Rooms.Add(room.Id, new OwnedRoom
            {
                OwnerId = owner.Id,
                Name = name,
                JoinPrivilege = join,
                EditPrivilege = edit,
                TemplateId = templateId,
                CreatedAt = DateTime.UtcNow
            });
            World.AddRoom(room);
            return room;
        }

        /// <summary>The owner changes the name and privileges; the game mode and template stay.</summary>
        private static void EditRoom(Session session, pMessage message)
        {
            var account = session.Account;
            var requested = message.edit_room_action.room;
            var owned = requested == null ? null : Find(requested.id);
            if (account == null || owned == null || owned.OwnerId != account.Id)
            {
                session.Send(Events.ActionFailed(message.type, ActionError.NoAccess));
                return;
            }
            var name = CheckName(requested.name);
            if (name == null)
            {
                session.Send(Events.ActionFailed(message.type, ActionError.InvalidInput));
                return;
            }
            owned.Name = name;
            owned.JoinPrivilege = requested.join_privilege;
            owned.EditPrivilege = requested.edit_privilege;
            session.Send(Events.ActionSucceeded(message.type));
        }

        /// <summary>The owner deletes the room; players on it are sent off, told it is no longer open.</summary>
        private static void DeleteRoom(Session session, pMessage message)
        {
            var account = session.Account;
            var roomId = message.delete_room_action.room_id;
            var owned = Find(roomId);
            if (account == null || owned == null || owned.OwnerId != account.Id)
            {
                session.Send(Events.ActionFailed(message.type, ActionError.NoAccess));
                return;
            }
            var room = World.Rooms[roomId];
            foreach (var player in room.Players.ToList())
            {
                MapHandlers.RemoveFromMap(player.Account);
                player.Account.Session?.Send(new pMessage
                {
                    type = pMessage.Type.MAP_LEFT_EVENT,
                    map_left_event = new pMapLeftEvent { is_room_accessible = false }
                });
            }
            World.Rooms.Remove(roomId);
            Current.Rooms.Remove(roomId);
            RentHandlers.RoomDeleted(roomId);
            session.Send(Events.ActionSucceeded(message.type));
        }

        private static void ListRooms(Session session, pMessage message)
        {
            var account = session.Account;
            var action = message.list_rooms_action;
            IEnumerable<KeyValuePair<long, OwnedRoom>> rooms = Current.Rooms;
            if (account == null)
            {
                rooms = Enumerable.Empty<KeyValuePair<long, OwnedRoom>>();
            }
            else
            {
                switch (action.type)
                {
                    case pRoomListType.USER_ROOMS:
                        rooms = rooms.Where(r => r.Value.OwnerId == account.Id).OrderBy(r => r.Value.CreatedAt);
                        break;
                    case pRoomListType.FRIENDS_ROOMS:
                        rooms = rooms.Where(r => FriendHandlers.AreFriends(account.Id, r.Value.OwnerId) && MayJoin(account, r.Value))
                            .OrderBy(r => r.Value.Name, StringComparer.OrdinalIgnoreCase);
                        break;
                    case pRoomListType.ROOMS_BY_LIKES:
                        rooms = rooms.Where(r => MayJoin(account, r.Value)).OrderByDescending(r => r.Value.Likes);
                        break;
                    case pRoomListType.ROOMS_BY_ONLINE:
                        rooms = rooms.Where(r => MayJoin(account, r.Value)).OrderByDescending(r => World.Rooms[r.Key].Players.Count);
                        break;
                    case pRoomListType.NEWEST_ROOMS:
                        rooms = rooms.Where(r => MayJoin(account, r.Value)).OrderByDescending(r => r.Value.CreatedAt);
                        break;
                    case pRoomListType.ROOMS_BY_IDS:
                        rooms = action.room_ids.Where(id => Current.Rooms.ContainsKey(id)).Distinct()
                            .Select(id => new KeyValuePair<long, OwnedRoom>(id, Current.Rooms[id]));
                        break;
                    default:
                        rooms = Enumerable.Empty<KeyValuePair<long, OwnedRoom>>();
                        break;
                }
            }
            var list = new pRoomListEvent { type = action.type };
            list.rooms.AddRange(rooms.Take(MaxListedRooms).Select(r => World.Rooms[r.Key].ToRoom()));
            session.Send(new pMessage
            {
                type = pMessage.Type.ROOM_LIST_EVENT,
                room_list_event = list
            });
        }

        /// <summary>Rooms the account may join whose name holds the searched text, in any case.</summary>
        private static void FindRooms(Session session, pMessage message)
        {
            var account = session.Account;
            var text = message.find_rooms_action.filter?.name?.Trim() ?? string.Empty;
            var found = new pFoundRoomListEvent();
            if (account != null && text.Length > 0)
            {
                found.rooms.AddRange(Current.Rooms
                    .Where(r => r.Value.Name.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0 && MayJoin(account, r.Value))
                    .OrderBy(r => r.Value.Name, StringComparer.OrdinalIgnoreCase)
                    .Take(MaxListedRooms)
                    .Select(r => World.Rooms[r.Key].ToRoom()));
            }
            session.Send(new pMessage
            {
                type = pMessage.Type.FOUND_ROOM_LIST_EVENT,
                found_room_list_event = found
            });
        }

        /// <summary>A player rates a room it may join (not its own); a later rating replaces the earlier.</summary>
        private static void RateRoom(Session session, pMessage message)
        {
            var account = session.Account;
            var action = message.rate_room_action;
            var owned = Find(action.room_id);
            if (account == null || owned == null || owned.OwnerId == account.Id || !MayJoin(account, owned))
            {
                session.Send(Events.ActionFailed(message.type, ActionError.NoAccess));
                return;
            }
            owned.Ratings[account.Id] = action.rating;
            session.Send(Events.ActionSucceeded(message.type));
        }

        /// <summary>The trimmed name, or null when it is empty or too long.</summary>
        private static string CheckName(string name)
        {
            var trimmed = name?.Trim();
            return string.IsNullOrEmpty(trimmed) || trimmed.Length > MaxRoomNameLength ? null : trimmed;
        }
    }
}
