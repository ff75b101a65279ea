// Stand-in for the game's online server: friendship (finding players, invitations accepted or
// declined, cancelling, the permissions friends give each other, friend chat). A friendship's
// permissions are shared by both friends; a friend asks for more and the other answers. Chat to a
// friend who is away from the game waits until the friend logs in.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using protocol;

namespace GameServer
{
    /// <summary>A friendship, or an invitation to one while it isn't approved.</summary>
    public sealed class Friendship
    {
        public long RequesterId;
        public long TargetId;
        public bool IsApproved;

        /// <summary>The client's FriendPermissions flags (AllowChunkEdit 1, AllowTeleport 2).</summary>
        public int Permissions;

        /// <summary>Permissions a friend asked for and the other hasn't answered, by the asking friend.</summary>
        public readonly Dictionary<long, int> Requested = new Dictionary<long, int>();

        public long Other(long accountId)
        {
            return accountId == RequesterId ? TargetId : RequesterId;
        }
    }

    public static class FriendHandlers
    {
        public const int AllowChunkEdit = 1;
        public const int AllowTeleport = 2;

        /// <summary>How many players a search answers with.</summary>
        public const int MaxFoundUsers = 20;

        private sealed class State
        {
            public readonly Dictionary<(long, long), Friendship> Friendships = new Dictionary<(long, long), Friendship>();

            /// <summary>Friend chat waiting for its addressee to log in.</summary>
            public readonly Dictionary<long, List<pMessage>> WaitingChat = new Dictionary<long, List<pMessage>>();
        }

        private static readonly ConditionalWeakTable<World, State> States = new ConditionalWeakTable<World, State>();

        private static State Current => States.GetValue(Server.World, w => new State());

        private static World World => Server.World;

        public static void Register(IDictionary<pMessage.Type, Handler> handlers)
        {
            handlers[pMessage.Type.FIND_USER_ACTION] = FindUser;
            handlers[pMessage.Type.FRIENDSHIP_REQUEST_ACTION] = Request;
            handlers[pMessage.Type.FRIENDSHIP_REPLY_ACTION] = Reply;
            handlers[pMessage.Type.CANCEL_FRIENDSHIP_ACTION] = Cancel;
            handlers[pMessage.Type.CHANGE_FRIEND_PERMISSIONS_ACTION] = ChangePermissions;
            handlers[pMessage.Type.FRIEND_CHAT_ACTION] = Chat;
        }

        public static bool AreFriends(long a, long b)
        {
            var friendship = Find(a, b);
            return friendship != null && friendship.IsApproved;
        }

        /// <summary>Whether the two are friends whose friendship gives the permission.</summary>
        public static bool Allows(long a, long b, int permission)
        {
            var friendship = Find(a, b);
            return friendship != null && friendship.IsApproved && (friendship.Permissions & permission) != 0;
        }

        /// <summary>After a login or a restored session: the friend list, waiting chat, and the friends told.</summary>
        public static void LoggedIn(Account account)
        {
            SendFriendList(account);
            List<pMessage> waiting;
            if (Current.WaitingChat.TryGetValue(account.Id, out waiting))
            {
                Current.WaitingChat.Remove(account.Id);
                foreach (var chat in waiting)
                {
                    account.Session.Send(chat);
                }
            }
            Changed(account);
        }

        /// <summary>Tells the account's friends in the game that it came, left, or changed its map.</summary>
        public static void Changed(Account account)
        {
            foreach (var friendship in FriendshipsOf(account.Id).Where(f => f.IsApproved))
            {
                Account friend;
                if (World.Accounts.TryGetValue(friendship.Other(account.Id), out friend) && friend.Session != null)
                {
                    friend.Session.Send(FriendUpdated(friend, friendship, false));
                }
            }
        }

        /// <summary>The account as its friends see it: where it plays, and whether it is in the game.</summary>
        public static pUser UserOf(Account account)
        {
            var user = account.ToUser();
            user.status = account.Session == null ? pUserStatus.OFFLINE : account.IsAway ? pUserStatus.AWAY : pUserStatus.ONLINE;
            var mode = RoomHandlers.ClientMode(account);
            if (mode.HasValue)
            {
                user.client_mode = mode.Value;
            }
            return user;
        }

        private static Friendship Find(long a, long b)
        {
            Friendship friendship;
            return Current.Friendships.TryGetValue(Key(a, b), out friendship) ? friendship : null;
        }

        private static (long, long) Key(long a, long b)
        {
            return a < b ? (a, b) : (b, a);
        }

        private static IEnumerable<Friendship> FriendshipsOf(long accountId)
        {
            return Current.Friendships.Values.Where(f => f.RequesterId == accountId || f.TargetId == accountId);
        }

        /// <summary>The friendship as the viewer sees its other side.</summary>
        private static pFriend FriendOf(Account viewer, Friendship friendship)
        {
            var friend = new pFriend
            {
                user = UserOf(World.Accounts[friendship.Other(viewer.Id)]),
                status = friendship.IsApproved ? pFriendStatus.APPROVED : pFriendStatus.PENDING,
                permissions = friendship.Permissions
            };
            int requested;
            if (friendship.Requested.TryGetValue(friendship.Other(viewer.Id), out requested))
            {
                friend.requested_permissions = requested;
            }
            return friend;
        }

        private static pMessage FriendUpdated(Account viewer, Friendship friendship, bool showAlert)
        {
            return new pMessage
            {
                type = pMessage.Type.FRIEND_UPDATED_EVENT,
                friend_updated_event = new pFriendUpdatedEvent { friend = FriendOf(viewer, friendship), show_alert = showAlert }
            };
        }

        /// <summary>The account's friends and the invitations it was sent (its own invitations aren't listed).</summary>
        private static void SendFriendList(Account account)
        {
            if (account.Session == null)
            {
                return;
            }
            var list = new pFriendListEvent();
            list.list.AddRange(FriendshipsOf(account.Id)
                .Where(f => f.IsApproved || f.TargetId == account.Id)
                .Select(f => FriendOf(account, f)));
            account.Session.Send(new pMessage
            {
                type = pMessage.Type.FRIEND_LIST_EVENT,
                friend_list_event = list
            });
        }

        /// <summary>Players other than the searcher whose nickname holds the text, in any case.</summary>
        private static void FindUser(Session session, pMessage message)
        {
            var account = session.Account;
            var text = message.find_user_action.nickname?.Trim() ?? string.Empty;
            if (account == null || text.Length == 0)
            {
                session.Send(Events.ActionFailed(message.type, ActionError.InvalidInput));
                return;
            }
            var found = new pFindUserSucceededEvent();
            found.result.AddRange(World.Accounts.Values
                .Where(a => a != account && a.Nickname != null && a.Nickname.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0)
                .OrderBy(a => a.Nickname, StringComparer.OrdinalIgnoreCase)
                .Take(MaxFoundUsers)
                .Select(UserOf));
            session.Send(new pMessage
            {
                type = pMessage.Type.FIND_USER_SUCCEEDED_EVENT,
                find_user_succeeded_event = found
            });
        }

        /// <summary>An invitation, with the permissions the inviting player offers; a second one to the same player fails.</summary>
        private static void Request(Session session, pMessage message)
        {
            var account = session.Account;
            var action = message.friendship_request_action;
            Account target;
            if (account == null || !World.Accounts.TryGetValue(action.target_user_id, out target))
            {
                session.Send(Events.ActionFailed(message.type, ActionError.UNKNOWN_USER));
                return;
            }
            if (!Invite(account, target, action.permissions))
            {
                session.Send(Events.ActionFailed(message.type, ActionError.InvalidTarget));
            }
        }

        /// <summary>The account invites the target (false when it is itself, or they are friends or invited already).</summary>
        public static bool Invite(Account account, Account target, int permissions)
        {
            if (target == account || Find(account.Id, target.Id) != null)
            {
                return false;
            }
            Current.Friendships.Add(Key(account.Id, target.Id), new Friendship
            {
                RequesterId = account.Id,
                TargetId = target.Id,
                Permissions = permissions
            });
            if (target.Session != null)
            {
                target.Session.Send(new pMessage
                {
                    type = pMessage.Type.FRIENDSHIP_REQUEST_EVENT,
                    friendship_request_event = new pFriendshipRequestEvent { source = UserOf(account), permissions = permissions }
                });
                SendFriendList(target);
            }
            return true;
        }

        /// <summary>The invited player accepts (with the permissions it grants) or declines.</summary>
        private static void Reply(Session session, pMessage message)
        {
            var action = message.friendship_reply_action;
            if (session.Account == null || !Answer(session.Account, action.target_user_id, action.is_accepted, action.permissions))
            {
                session.Send(Events.ActionFailed(message.type, ActionError.InvalidTarget));
            }
        }

        /// <summary>The account answers the requester's invitation (false when there is none open to it).</summary>
        public static bool Answer(Account account, long requesterId, bool isAccepted, int permissions)
        {
            var friendship = Find(account.Id, requesterId);
            if (friendship == null || friendship.IsApproved || friendship.TargetId != account.Id)
            {
                return false;
            }
            if (isAccepted)
            {
                friendship.IsApproved = true;
                friendship.Permissions = permissions;
            }
            else
            {
                Current.Friendships.Remove(Key(account.Id, requesterId));
            }
            var requester = World.Accounts[friendship.RequesterId];
            if (requester.Session != null)
            {
                requester.Session.Send(new pMessage
                {
                    type = pMessage.Type.FRIENDSHIP_REPLY_EVENT,
                    friendship_reply_event = new pFriendshipReplyEvent
                    {
                        source = UserOf(account),
                        is_accepted = isAccepted,
                        permissions = friendship.Permissions
                    }
                });
                SendFriendList(requester);
            }
            SendFriendList(account);
            return true;
        }

        private static void Cancel(Session session, pMessage message)
        {
            var account = session.Account;
            var friendId = message.cancel_friendship_action.friend_id;
            var friendship = account == null ? null : Find(account.Id, friendId);
            if (friendship == null || !friendship.IsApproved)
            {
                session.Send(Events.ActionFailed(message.type, ActionError.InvalidTarget));
                return;
            }
            Current.Friendships.Remove(Key(account.Id, friendId));
            var friend = World.Accounts[friendId];
            if (friend.Session != null)
            {
                friend.Session.Send(new pMessage
                {
                    type = pMessage.Type.FRIENDSHIP_CANCELLED_EVENT,
                    friendship_cancelled_event = new pFriendshipCancelledEvent { source = UserOf(account) }
                });
                SendFriendList(friend);
            }
            SendFriendList(account);
        }

        /// <summary>
        /// Answers the friend's open request (the friendship gets the permissions sent), or gives
        /// permissions up at once, or asks the friend for more: the friend sees them requested.
        /// </summary>
        private static void ChangePermissions(Session session, pMessage message)
        {
            var account = session.Account;
            var action = message.change_friend_permissions_action;
            var friendship = account == null ? null : Find(account.Id, action.friend_id);
            if (friendship == null || !friendship.IsApproved)
            {
                session.Send(Events.ActionFailed(message.type, ActionError.InvalidTarget));
                return;
            }
            if (friendship.Requested.Remove(action.friend_id) || (action.permissions & ~friendship.Permissions) == 0)
            {
                friendship.Permissions = action.permissions;
                friendship.Requested.Remove(account.Id);
            }
            else
            {
                friendship.Requested[account.Id] = action.permissions;
            }
            session.Send(FriendUpdated(account, friendship, false));
            var friend = World.Accounts[action.friend_id];
            friend.Session?.Send(FriendUpdated(friend, friendship, true));
        }

        private static void Chat(Session session, pMessage message)
        {
            var account = session.Account;
            var action = message.friend_chat_action;
            if (account == null || !AreFriends(account.Id, action.friend_id))
            {
                session.Send(Events.ActionFailed(message.type, ActionError.InvalidTarget));
                return;
            }
            if (!Chat(account, action))
            {
                session.Send(Events.ActionFailed(message.type, ActionError.ChatMessageFailed));
            }
        }

        /// <summary>The friend chat sent by the account now, or once the friend logs in (false for an empty or too long message).</summary>
        public static bool Chat(Account account, pFriendChatAction action)
        {
            if (string.IsNullOrWhiteSpace(action.message) || action.message.Length > MapHandlers.MaxChatMessageLength)
            {
                return false;
            }
            var chat = new pMessage
            {
                type = pMessage.Type.FRIEND_CHAT_EVENT,
                friend_chat_event = new pFriendChatEvent
                {
                    source_user_id = account.Id,
                    message = action.message,
                    target_id = action.friend_id,
                    invites_to_play = action.invites_to_play,
                    source = UserOf(account)
                }
            };
            var friend = World.Accounts[action.friend_id];
            if (friend.Session != null)
            {
                friend.Session.Send(chat);
                return true;
            }
            List<pMessage> waiting;
            if (!Current.WaitingChat.TryGetValue(friend.Id, out waiting))
            {
                waiting = new List<pMessage>();
                Current.WaitingChat.Add(friend.Id, waiting);
            }
            waiting.Add(chat);
            return true;
        }

        /// <summary>The friend chat waiting for the account to log in.</summary>
        public static IEnumerable<pFriendChatEvent> WaitingFor(long accountId)
        {
            List<pMessage> waiting;
            return Current.WaitingChat.TryGetValue(accountId, out waiting) ? waiting.Select(m => m.friend_chat_event) : Enumerable.Empty<pFriendChatEvent>();
        }
    }
}
