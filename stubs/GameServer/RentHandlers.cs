// Stand-in for the game's online server: rented chunks of the rentable rooms (rent for coins, the
// renter's list, titles, giving a rent up) and who may change the blocks of a rented chunk: its
// renter and the renter's friends allowed to edit chunks.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using protocol;

namespace GameServer
{
    /// <summary>A chunk's rent.</summary>
    public sealed class RentedChunk
    {
        public long RenterId;
        public DateTime Until;
        public long DailyPrice;
        public string Title;

        public bool IsActive => Until > DateTime.UtcNow;

        public long TimeLeftMs => Math.Max(0, (long) (Until - DateTime.UtcNow).TotalMilliseconds);
    }

    public static class RentHandlers
    {
        /// <summary>Coins a chunk costs for a day.</summary>
        public const long DailyRentPrice = 10;

        public const int MaxTitleLength = 32;

        /// <summary>The limits the protocol settings give the client (max_chunk_rent_days, max_chunks_per_rent_action).</summary>
        public const int MaxChunkRentDays = 30;

        public const int MaxChunksPerRentAction = 100;

        private sealed class State
        {
            /// <summary>The rents of each room by chunk.</summary>
            public readonly Dictionary<long, Dictionary<ChunkKey, RentedChunk>> Rooms = new Dictionary<long, Dictionary<ChunkKey, RentedChunk>>();
        }

        private static readonly ConditionalWeakTable<World, State> States = new ConditionalWeakTable<World, State>();

        private static State Current => States.GetValue(Server.World, w => new State());

        public static void Register(IDictionary<pMessage.Type, Handler> handlers)
        {
            handlers[pMessage.Type.RENT_CHUNKS_ACTION] = RentChunks;
            handlers[pMessage.Type.SET_CHUNK_TITLE_ACTION] = SetChunkTitle;
            handlers[pMessage.Type.CLEANUP_RENTED_CHUNKS_ACTION] = CleanupRentedChunks;
        }

        /// <summary>The rent part of a chunk's data: its daily price in a rentable room, who rents it and for how long.</summary>
        public static void AddChunkData(Room room, ChunkKey chunk, pChunkDataEvent data)
        {
            if (room.IsRentable)
            {
                data.daily_rent_price = DailyRentPrice;
            }
            var rent = Find(room.Id, chunk);
            if (rent != null && rent.IsActive)
            {
                data.renter_id = rent.RenterId;
                data.rent_time_left = rent.TimeLeftMs;
            }
        }

        /// <summary>
        /// Null when the player may change a block of the chunk: it isn't rented, or the player rents
        /// it, or the renter is a friend who allows it to edit chunks.
        /// </summary>
        public static ActionError? CheckPutBlock(Player player, ChunkKey chunk)
        {
            var rent = Find(player.Room.Id, chunk);
            if (rent == null || !rent.IsActive || rent.RenterId == player.Account.Id
                || FriendHandlers.Allows(rent.RenterId, player.Account.Id, FriendHandlers.AllowChunkEdit))
            {
                return null;
            }
            return ActionError.PutBlockRentedChunkRestriction;
        }

        /// <summary>Sends the player its active rents on its room (a rentable room only).</summary>
        public static void SendRentedChunks(Player player)
        {
            if (!player.Room.IsRentable || player.Account.Session == null)
            {
                return;
            }
            var list = new pRentedChunksEvent();
            Dictionary<ChunkKey, RentedChunk> rents;
            if (Current.Rooms.TryGetValue(player.Room.Id, out rents))
            {
                foreach (var pair in rents.Where(r => r.Value.RenterId == player.Account.Id && r.Value.IsActive)
                             .OrderBy(r => r.Key.X).ThenBy(r => r.Key.Z))
                {
                    var rented = new pRentedChunk
                    {
                        position = pair.Key.ToChunkPosition(),
                        rent_time_left = pair.Value.TimeLeftMs,
                        daily_rent_price = pair.Value.DailyPrice,
                        is_bonus = false
                    };
                    if (pair.Value.Title != null)
                    {
                        rented.title = pair.Value.Title;
                    }
                    list.rented_chunks.Add(rented);
                }
            }
            player.Account.Session.Send(new pMessage
            {
                type = pMessage.Type.RENTED_CHUNKS_EVENT,
                rented_chunks_event = list
            });
        }

        public static void RoomDeleted(long roomId)
        {
            Current.Rooms.Remove(roomId);
        }

        /// <summary>The account's rent of the chunk begins, or is extended, by the days (paid for by the caller).</summary>
        public static void Rent(Account account, Room room, ChunkKey chunk, int days)
        {
            Dictionary<ChunkKey, RentedChunk> rents;
            if (!Current.Rooms.TryGetValue(room.Id, out rents))
            {
                rents = new Dictionary<ChunkKey, RentedChunk>();
                Current.Rooms.Add(room.Id, rents);
            }
            RentedChunk rent;
            if (rents.TryGetValue(chunk, out rent) && rent.IsActive)
            {
                rent.Until = rent.Until.AddDays(days);
            }
            else
            {
                rents[chunk] = new RentedChunk { RenterId = account.Id, Until = DateTime.UtcNow.AddDays(days), DailyPrice = DailyRentPrice };
            }
        }

        public static RentedChunk Find(long roomId, ChunkKey chunk)
        {
            Dictionary<ChunkKey, RentedChunk> rents;
            RentedChunk rent;
            return Current.Rooms.TryGetValue(roomId, out rents) && rents.TryGetValue(chunk, out rent) ? rent : null;
        }

        /// <summary>
        /// Rents (or extends the rent of) the chunks for the days asked, paid in coins at once. The
        /// errors are the ones the client knows for a rent: a room that isn't rentable, a chunk another
        /// player rents, too few coins (answered with BlockCountLimitReached, which the client shows as
        /// insufficient funds), a bonus chunk beyond the room's quota (rooms grant none: pRoom's
        /// max_bonus_chunks is not set).
        /// </summary>
        private static void RentChunks(Session session, pMessage message)
        {
            var player = session.Account?.Player;
            var action = message.rent_chunks_action;
            if (player == null)
            {
                session.Send(Events.ActionFailed(message.type, ActionError.UserNotLoggedIn));
                return;
            }
            var chunks = action.chunk_positions.Select(p => new ChunkKey(p)).Distinct().ToList();
            if (!player.Room.IsRentable)
            {
                RentFailed(session, ActionError.ForbiddenRentChunkZone);
                return;
            }
            if (action.is_bonus)
            {
                RentFailed(session, ActionError.HiTouchBonusChunkExpirationLimitReached);
                return;
            }
            if (chunks.Count == 0 || chunks.Count > MaxChunksPerRentAction
                || action.days < 1 || action.days > MaxChunkRentDays)
            {
                session.Send(Events.ActionFailed(message.type, ActionError.WrongParam));
                return;
            }
            Dictionary<ChunkKey, RentedChunk> rents;
            if (!Current.Rooms.TryGetValue(player.Room.Id, out rents))
            {
                rents = new Dictionary<ChunkKey, RentedChunk>();
                Current.Rooms.Add(player.Room.Id, rents);
            }
            var account = player.Account;
            if (chunks.Any(c => rents.ContainsKey(c) && rents[c].IsActive && rents[c].RenterId != account.Id))
            {
                RentFailed(session, ActionError.RentPrivateRestriction);
                return;
            }
            var price = chunks.Count * DailyRentPrice * action.days;
            if (price > account.Coins)
            {
                RentFailed(session, ActionError.BlockCountLimitReached);
                return;
            }

            account.Coins -= price;
            foreach (var chunk in chunks)
            {
                Rent(account, player.Room, chunk, action.days);
            }
            session.Send(new pMessage { type = pMessage.Type.RENT_CHUNKS_SUCCEEDED_EVENT });
            session.Send(Events.UserAccountUpdated(account));
            SendRentedChunks(player);
            SendChunks(player.Room, chunks);
        }

        private static void SetChunkTitle(Session session, pMessage message)
        {
            var player = session.Account?.Player;
            var action = message.set_chunk_title_action;
            var rent = player == null || action.chunk_position == null ? null : Find(player.Room.Id, new ChunkKey(action.chunk_position));
            if (rent == null || !rent.IsActive || rent.RenterId != player.Account.Id)
            {
                SetTitleFailed(session, ActionError.NoAccess);
                return;
            }
            var title = action.title?.Trim();
            if (string.IsNullOrEmpty(title))
            {
                SetTitleFailed(session, ActionError.InvalidInput);
                return;
            }
            if (title.Length > MaxTitleLength)
            {
                SetTitleFailed(session, ActionError.ChunkTitleTooLong);
                return;
            }
            rent.Title = title;
            session.Send(new pMessage { type = pMessage.Type.SET_CHUNK_TITLE_SUCCEEDED_EVENT });
            SendRentedChunks(player);
        }

        /// <summary>Gives up the rent of the player's own chunks among those named; coins aren't returned.</summary>
        private static void CleanupRentedChunks(Session session, pMessage message)
        {
            var player = session.Account?.Player;
            Dictionary<ChunkKey, RentedChunk> rents;
            if (player == null || !Current.Rooms.TryGetValue(player.Room.Id, out rents))
            {
                return;
            }
            var released = new List<ChunkKey>();
            foreach (var chunk in message.cleanup_rented_chunks_action.chunk_positions.Select(p => new ChunkKey(p)))
            {
                RentedChunk rent;
                if (rents.TryGetValue(chunk, out rent) && rent.RenterId == player.Account.Id)
                {
                    rents.Remove(chunk);
                    released.Add(chunk);
                }
            }
            SendRentedChunks(player);
            SendChunks(player.Room, released);
        }

        /// <summary>Sends the chunks again, with their rent, to the players of the room subscribed to them.</summary>
        private static void SendChunks(Room room, List<ChunkKey> chunks)
        {
            foreach (var other in room.Players)
            {
                if (other.Account.Session == null)
                {
                    continue;
                }
                foreach (var chunk in chunks.Where(other.SubscribedChunks.Contains))
                {
                    var data = new pChunkDataEvent
                    {
                        chunk_position = chunk.ToChunkPosition(),
                        packed_tdls = room.GetChunk(chunk).Pack(),
                        is_rentable = room.IsRentable,
                        is_spawn = false
                    };
                    AddChunkData(room, chunk, data);
                    other.Account.Session.Send(new pMessage
                    {
                        type = pMessage.Type.CHUNK_DATA_EVENT,
                        chunk_data_event = data
                    });
                }
            }
        }

        private static void RentFailed(Session session, ActionError error)
        {
            session.Send(new pMessage
            {
                type = pMessage.Type.RENT_CHUNKS_FAILED_EVENT,
                rent_chunks_failed_event = new pRentChunksFailedEvent { error_code = error }
            });
        }

        private static void SetTitleFailed(Session session, ActionError error)
        {
            session.Send(new pMessage
            {
                type = pMessage.Type.SET_CHUNK_TITLE_FAILED_EVENT,
                set_chunk_title_failed_event = new pSetChunkTitleFailedEvent { error_code = error }
            });
        }
    }
}
