// Stand-in for the game's online server: the actions of playing on a map (join, leave, chunks,
// move, put and break blocks, chat, players list, teleport).
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using protocol;

namespace GameServer
{
    public static class MapHandlers
    {
        public const int MaxChatMessageLength = 100;
        public const int MaxSubscribedChunks = 169;
        public const float MaxPutBlockDistance = 6f;

        /// <summary>How far a put block may lie from the player's eyes, with room for lag.</summary>
        private const float PutBlockReach = MaxPutBlockDistance + 2f;

        /// <summary>How far one move action may carry a player.</summary>
        private const float MaxMoveDistance = 24f;

        private const float EyeHeight = 1.6f;
        private const int RandomTeleportRadius = 16;

        /// <summary>The colour tag the client puts before a chat message, e.g. "[FF8000]".</summary>
        private static readonly Regex ColorTag = new Regex(@"^\[[0-9A-Fa-f]{6}\]");

        public static void Register(IDictionary<pMessage.Type, Handler> handlers)
        {
            handlers[pMessage.Type.JOIN_MAP_ACTION] = JoinMap;
            handlers[pMessage.Type.LEAVE_MAP_ACTION] = LeaveMap;
            handlers[pMessage.Type.SUBSCRIBE_CHUNKS_ACTION] = SubscribeChunks;
            handlers[pMessage.Type.UNSUBSCRIBE_CHUNKS_ACTION] = UnsubscribeChunks;
            handlers[pMessage.Type.PLAYER_MOVE_ACTION] = Move;
            handlers[pMessage.Type.PUT_BLOCK_ACTION] = PutBlock;
            handlers[pMessage.Type.CHAT_ACTION] = Chat;
            handlers[pMessage.Type.LIST_PLAYERS_ACTION] = ListPlayers;
            handlers[pMessage.Type.TELEPORT_ACTION] = Teleport;
            handlers[pMessage.Type.ACTIVATE_PLAYER_ACTION] = (session, message) => SetActive(session, true);
            handlers[pMessage.Type.DEACTIVATE_PLAYER_ACTION] = (session, message) => SetActive(session, false);
        }

        private static World World => Server.World;

        /// <summary>Takes the account's player off its map, telling the others there.</summary>
        public static void RemoveFromMap(Account account)
        {
            var player = account.Player;
            if (player == null)
            {
                return;
            }
            player.Room.Players.Remove(player);
            account.Player = null;
            SendToOthers(player, Events.PlayerRemoved(player));
            FriendHandlers.Changed(account);
        }

        /// <summary>Sends to every other connected player on the player's map.</summary>
        public static void SendToOthers(Player player, pMessage message)
        {
            foreach (var other in player.Room.Players)
            {
                if (other != player && other.Account.Session != null)
                {
                    other.Account.Session.Send(message);
                }
            }
        }

        private static void JoinMap(Session session, pMessage message)
        {
            var account = session.Account;
            if (account == null)
            {
                JoinMapFailed(session, ActionError.UserNotLoggedIn);
                return;
            }
            Room room;
            if (!World.Rooms.TryGetValue(message.join_map_action.room_id, out room))
            {
                JoinMapFailed(session, ActionError.NoAccess);
                return;
            }
            var refused = RoomHandlers.CheckJoin(account, room, message.join_map_action);
            if (refused.HasValue)
            {
                JoinMapFailed(session, refused.Value);
                return;
            }

            RemoveFromMap(account);
            var player = new Player
            {
                Account = account,
                Room = room,
                Position = room.Spawn,
                Home = room.Spawn
            };
            room.Players.Add(player);
            account.Player = player;

            var ownPlayer = player.ToPlayer(true);
            AchievementHandlers.AddAchievements(account, ownPlayer);
            session.Send(new pMessage
            {
                type = pMessage.Type.ROOM_DATA_EVENT,
                room_data_event = new pRoomDataEvent
                {
                    room = room.ToRoom(),
                    player = ownPlayer
                }
            });
            foreach (var other in room.Players)
            {
                if (other != player)
                {
                    session.Send(Events.PlayerUpdated(other));
                }
            }
            SendToOthers(player, Events.PlayerUpdated(player));
            RoomHandlers.Joined(player);
        }

        private static void LeaveMap(Session session, pMessage message)
        {
            if (session.Account == null)
            {
                session.Send(new pMessage
                {
                    type = pMessage.Type.LEAVE_MAP_FAILED_EVENT,
                    leave_map_failed_event = new pLeaveMapFailedEvent { error_code = ActionError.UserNotLoggedIn }
                });
                return;
            }
            RemoveFromMap(session.Account);
            session.Send(new pMessage
            {
                type = pMessage.Type.MAP_LEFT_EVENT,
                map_left_event = new pMapLeftEvent { is_room_accessible = true }
            });
        }

        private static void SubscribeChunks(Session session, pMessage message)
        {
            var positions = message.subscribe_chunks_action.chunk_positions;
            var player = session.Account?.Player;
            var failed = new List<pChunkPosition>();
            foreach (var position in positions)
            {
                var key = new ChunkKey(position);
                if (player == null || (!player.SubscribedChunks.Contains(key) && player.SubscribedChunks.Count >= MaxSubscribedChunks))
                {
                    failed.Add(position);
                    continue;
                }
                player.SubscribedChunks.Add(key);
                var data = new pChunkDataEvent
                {
                    chunk_position = key.ToChunkPosition(),
                    packed_tdls = player.Room.GetChunk(key).Pack(),
                    is_rentable = player.Room.IsRentable,
                    is_spawn = false
                };
                RentHandlers.AddChunkData(player.Room, key, data);
                session.Send(new pMessage
                {
                    type = pMessage.Type.CHUNK_DATA_EVENT,
                    chunk_data_event = data
                });
            }
            if (failed.Count > 0)
            {
                var failedEvent = new pSubscribeChunksFailedEvent
                {
                    error_code = player == null ? ActionError.UserNotLoggedIn : ActionError.NotEnoughSpace
                };
                failedEvent.subscribed_chunks.AddRange(failed);
                session.Send(new pMessage
                {
                    type = pMessage.Type.SUBSCRIBE_CHUNKS_FAILED_EVENT,
                    subscribe_chunks_failed_event = failedEvent
                });
            }
        }

        private static void UnsubscribeChunks(Session session, pMessage message)
        {
            var player = session.Account?.Player;
            if (player == null)
            {
                return;
            }
            foreach (var position in message.unsubscribe_chunks_action.chunk_positions)
            {
                player.SubscribedChunks.Remove(new ChunkKey(position));
            }
        }

        private static void Move(Session session, pMessage message)
        {
            var player = session.Account?.Player;
            var action = message.player_move_action;
            if (player == null || action.player_position?.chunk_position == null)
            {
                return;
            }
            var distance = Distance(WorldPosition(player.Position), WorldPosition(action.player_position));
            if (distance > MaxMoveDistance)
            {
                session.Send(new pMessage
                {
                    type = pMessage.Type.PLAYER_MOVE_FAILED_EVENT,
                    player_move_failed_event = new pPlayerMoveFailedEvent
                    {
                        error_code = ActionError.CANNOT_MOVE_THERE,
                        rollback_position = Player.Copy(player.Position)
                    }
                });
                return;
            }
            player.Position = Player.Copy(action.player_position);
            SendToOthers(player, Events.PlayerMoved(player, action.moved_at, action.duration, false));
        }

        private static void PutBlock(Session session, pMessage message)
        {
            var player = session.Account?.Player;
            var action = message.put_block_action;
            if (player == null)
            {
                PutBlockFailed(session, ActionError.UserNotLoggedIn);
                return;
            }
            var key = new ChunkKey(action.chunk_position);
            if (!player.SubscribedChunks.Contains(key))
            {
                PutBlockFailed(session, ActionError.NonsubscribedChunk);
                return;
            }
            if (action.block_index < 0 || action.block_index >= Column.BlocksCount)
            {
                PutBlockFailed(session, ActionError.InvalidBlockIndex);
                return;
            }

            var column = player.Room.GetChunk(key);
            var type = (byte) (action.block_tdl & 0xff);
            var data = (byte) ((action.block_tdl >> 16) & 0xff);
            var error = RoomHandlers.CheckPutBlock(player, key) ?? CheckPutBlock(player, key, action.block_index, type, column);
            if (error.HasValue)
            {
                PutBlockFailed(session, error.Value);
                // The client has already drawn the change; the block as it stands puts it back.
                session.Send(Events.PutBlock(key, action.block_index, column.TypeAt(action.block_index), column.DataAt(action.block_index), player.Account.Id));
                return;
            }

            column.Set(action.block_index, type, data);
            if (player.Room.GameMode == pGameMode.SURVIVAL)
            {
                AchievementHandlers.Count(player.Account, type == 0 ? pTaskType.DIG : pTaskType.BLOCK_PLACED, 1);
            }
            var putBlock = Events.PutBlock(key, action.block_index, type, data, player.Account.Id);
            foreach (var other in player.Room.Players)
            {
                if (other != player && other.Account.Session != null && other.SubscribedChunks.Contains(key))
                {
                    other.Account.Session.Send(putBlock);
                }
            }
        }

        private static ActionError? CheckPutBlock(Player player, ChunkKey key, int index, byte type, Column column)
        {
            if (type >= byte.MaxValue)
            {
                return ActionError.InvalidBlockType;
            }
            var y = index & (Room.ChunkHeight - 1);
            if (y == 0 || column.TypeAt(index) == Column.Bedrock)
            {
                return ActionError.ImmutableBlock;
            }
            var z = (index >> Room.HeightBits) & 15;
            var x = index >> (Room.HeightBits + 4);
            var block = new[] { key.X * 16 + x + 0.5f, y + 0.5f, key.Z * 16 + z + 0.5f };
            var eyes = WorldPosition(player.Position);
            eyes[1] += EyeHeight;
            if (Distance(eyes, block) > PutBlockReach)
            {
                return ActionError.PutBlockDistanceExceeded;
            }
            return null;
        }

        private static void Chat(Session session, pMessage message)
        {
            var player = session.Account?.Player;
            if (player == null)
            {
                ChatFailed(session, ActionError.UserNotLoggedIn);
                return;
            }
            var text = message.chat_action.message ?? string.Empty;
            var body = ColorTag.Replace(text, string.Empty);
            if (body.Trim().Length == 0 || body.Length > MaxChatMessageLength)
            {
                ChatFailed(session, ActionError.ChatMessageFailed);
                return;
            }
            var chat = new pMessage
            {
                type = pMessage.Type.CHAT_EVENT,
                chat_event = new pChatEvent { message = text, source = player.ToPlayer() }
            };
            foreach (var other in player.Room.Players)
            {
                other.Account.Session?.Send(chat);
            }
        }

        private static void ListPlayers(Session session, pMessage message)
        {
            var player = session.Account?.Player;
            var list = new pPlayerListEvent();
            if (player != null)
            {
                foreach (var other in player.Room.Players)
                {
                    list.players.Add(other.ToPlayer());
                }
            }
            session.Send(new pMessage
            {
                type = pMessage.Type.PLAYER_LIST_EVENT,
                player_list_event = list
            });
        }

        private static void Teleport(Session session, pMessage message)
        {
            var player = session.Account?.Player;
            var action = message.teleport_action;
            if (player == null)
            {
                TeleportFailed(session, ActionError.UserNotLoggedIn);
                return;
            }

            pMapPosition target;
            if (action.to_home)
            {
                target = Player.Copy(player.Home);
            }
            else if (action.target_user_idSpecified)
            {
                var other = player.Room.FindPlayer(action.target_user_id);
                if (other == null || other == player)
                {
                    TeleportFailed(session, ActionError.InvalidTarget);
                    return;
                }
                target = Player.Copy(other.Position);
            }
            else if (action.target_chunk_position != null)
            {
                target = player.Room.TopOf(new ChunkKey(action.target_chunk_position));
            }
            else
            {
                var random = World.Random;
                target = player.Room.TopOf(new ChunkKey(random.Next(-RandomTeleportRadius, RandomTeleportRadius + 1), random.Next(-RandomTeleportRadius, RandomTeleportRadius + 1)));
            }

            player.Position = target;
            session.Send(new pMessage
            {
                type = pMessage.Type.TELEPORT_SUCCEEDED_EVENT,
                teleport_succeeded_event = new pTeleportSucceededEvent { player_position = Player.Copy(target) }
            });
            SendToOthers(player, Events.PlayerMoved(player, DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(), 0, true));
        }

        private static void SetActive(Session session, bool isActive)
        {
            var player = session.Account?.Player;
            if (player != null)
            {
                player.IsActive = isActive;
            }
        }

        private static float[] WorldPosition(pMapPosition position)
        {
            return new[] { position.chunk_position.x * 16 + position.x, position.y, position.chunk_position.z * 16 + position.z };
        }

        private static float Distance(float[] a, float[] b)
        {
            var dx = a[0] - b[0];
            var dy = a[1] - b[1];
            var dz = a[2] - b[2];
            return (float) Math.Sqrt(dx * dx + dy * dy + dz * dz);
        }

        private static void JoinMapFailed(Session session, ActionError error)
        {
            session.Send(new pMessage
            {
                type = pMessage.Type.JOIN_MAP_FAILED_EVENT,
                join_map_failed_event = new pJoinMapFailedEvent { error_code = error }
            });
        }

        private static void PutBlockFailed(Session session, ActionError error)
        {
            session.Send(new pMessage
            {
                type = pMessage.Type.PUT_BLOCK_FAILED_EVENT,
                put_block_failed_event = new pPutBlockFailedEvent { error_code = error }
            });
        }

        private static void ChatFailed(Session session, ActionError error)
        {
            session.Send(new pMessage
            {
                type = pMessage.Type.CHAT_FAILED_EVENT,
                chat_failed_event = new pChatFailedEvent { error_code = error }
            });
        }

        private static void TeleportFailed(Session session, ActionError error)
        {
            session.Send(new pMessage
            {
                type = pMessage.Type.TELEPORT_FAILED_EVENT,
                teleport_failed_event = new pTeleportFailedEvent { error_code = error }
            });
        }
    }
}
