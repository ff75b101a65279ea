/*
 * Keeps the client's view of friends and private chats. Player actions pass a friendship-status
 * check and then go to the action service, while server events arriving through
 * processEventService update local state and are re-raised as this class's own events. Three
 * pieces of state are shared: AllUsers is rebuilt on each friend list, _chatMessages holds
 * per-friend chat lists saved to chatHistory.dat with BinaryFormatter, and _usersInvitingToPlay
 * holds pending invites. A chat list exists only for friends who were approved in a friend list,
 * and messages for other users are not stored.
 */
#pragma warning disable SYSLIB0011
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Planet.Enums;
using static Planet.Enums.LangResources;
using Planet.Model.Options;
using Planet.Model.View.Friendship;
using Planet.Service.Network;
using Planet.Service.Tools;
using Planet.Tools;
using protocol;

namespace Planet.Service.Friendship
{
	internal class FriendshipService : IFriendshipService
	{
		/// <summary>
		/// Built once from the options' PersistentDataPath. Every stored message, every
		/// mark-as-read and every friend removal rewrites this whole file.
		/// </summary>
		private readonly string _chatHistoryFilePath;
		private readonly IOptions _options;

		private readonly IProcessActionService _processActionService;
		private readonly IToolsService _toolsService;
		/// <summary>
		/// Maps a sender id to the text of its latest invite-to-play message, overwriting earlier
		/// ones. UpdateIntivationStatus turns key presence into UserInfo.IsInvitingToPlay. Entries
		/// are removed by ResetInvitationForPlayer or when the friendship is cancelled.
		/// </summary>
		private readonly Dictionary<long, string> _usersInvitingToPlay = new Dictionary<long, string>();

		/// <summary>
		/// Not readonly because DeserializeChatHistory replaces the whole dictionary. A key must
		/// exist before AddMessage will store anything for that user.
		/// </summary>
		private Dictionary<long, List<ChatMessage>> _chatMessages = new Dictionary<long, List<ChatMessage>>();
		/// <summary>
		/// long.MinValue means no user is pending; the same sentinel is returned by
		/// GetFirstUnreadUserId.
		/// </summary>
		private long _lastChattedUser = long.MinValue;

		public FriendshipService(
			IProcessActionService processActionService,
			IProcessEventService processEventService,
			IToolsService toolsService,
			IOptions options)
		{
			AllUsers = new Dictionary<long, UserInfo>();
			_processActionService = processActionService;
			_toolsService = toolsService;
			_options = options;
			_chatHistoryFilePath = string.Format("{0}/chatHistory.dat", _options.PersistentDataPath);

			// The handlers stay attached for the life of the service; nothing here detaches them.
			processEventService.FriendshipRequest += ProcessEventServiceOnFriendshipRequest;
			processEventService.FriendshipReply += ProcessEventServiceOnFriendshipReply;
			processEventService.FriendUpdated += ProcessEventServiceOnFriendUpdated;
			processEventService.FriendshipCancelled += ProcessEventServiceOnFriendshipCancelled;
			processEventService.FriendChat += ProcessEventServiceOnFriendChat;
			processEventService.FriendList += ProcessEventServiceOnFriendList;
			processEventService.FindUserSucceeded += ProcessEventServiceOnFindUserSucceeded;
			processEventService.ActionFailed += ProcessEventServiceOnActionFailed;
			processEventService.MyPlayerUpdated += ProcessEventServiceOnUpdatePlayerInfo;

			// Runs after all fields are set, because loading can set LastChattedUser from the
			// restored history.
			DeserializeChatHistory();
		}

		public event Action<protocol.pUser> PermissionsChangeRequested;

		public event Action<FriendshipAction> ActionFailed;
		public event Action<long, string, bool> Chatted;
		public event Action<Dictionary<long, UserInfo>> FindUserSucceeded;
		public event Action FriendListUpdated;
		public event Action<protocol.pUser> FriendshipCancelled;
		public event Action<protocol.pUser, bool, FriendPermissions> FriendshipReplied;
		public event Action<protocol.pUser, FriendPermissions> FriendshipRequested;
		public event Action<protocol.pFriend, bool> FriendUpdated;

		public Dictionary<long, UserInfo> AllUsers { get; private set; }

		public bool HasAnyUnreadMessages
		{
			// Scans every chat with HasUnreadMessages, so the cost grows with the number of
			// friends.
			get { return GetFirstUnreadUserId() != long.MinValue; }
		}

		public bool HistoryExists
		{
			// Gives false both for an empty dictionary and when every friend's list is empty, for
			// example after DeleteHistory.
			get { return _chatMessages.Any(t => t.Value.Count > 0); }
		}

		public bool IsInBattle { get; set; }

		public long LastChattedUser
		{
			get
			{
				// Reading is consuming: the stored id is returned and reset to long.MinValue. If
				// AddMessage set it to 42, the first read gives 42 and the next gives
				// long.MinValue until another message arrives.
				var result = _lastChattedUser;
				_lastChattedUser = long.MinValue;
				return result;
			}
			private set { _lastChattedUser = value; }
		}

		public int MaxMessageLength
		{
			// The limit comes from the server's setup protocol settings, so it can only be read
			// after those settings are loaded.
			get { return _toolsService.SetupProtocolSettings.MaxChatMessageLength; }
		}

		public int MaxPlayerNameLength
		{
			get { return _toolsService.SetupProtocolSettings.MaxNicknameLength; }
		}

		public long SelectedUserId { get; set; }

		public void CancelFriendship(long userId)
		{
			const FriendshipAction friendshipAction = FriendshipAction.CancelFriendship;
			if (!CheckStatus(userId, FriendshipStatus.Approved, friendshipAction))
			{
				return;
			}

			_processActionService.CancelFriendship(userId);
			// History is dropped locally as soon as the request is sent, without waiting for the
			// server. The file is not rewritten here, so the removal reaches disk only on the next
			// SerializeChatHistory call.
			RemoveChatHistory(userId);
		}

		public void ChangeFriendshipPermission(long userId, FriendPermissions friendPermissions)
		{
			const FriendshipAction friendshipAction = FriendshipAction.ChangePermission;
			if (!CheckStatus(userId, FriendshipStatus.Approved, friendshipAction))
			{
				return;
			}

			_processActionService.ChangeFriendPermissions(userId, friendPermissions);
		}

		public void ChangeFriendshipPermission(long userId, bool allowsEdit, bool allowsTeleport)
		{
			// Booleans become flags, so allowsEdit true with allowsTeleport false gives
			// AllowChunkEdit alone, and false and false gives None.
			var friendPermissions = CreateFriendPermissions(allowsEdit, allowsTeleport);
			ChangeFriendshipPermission(userId, friendPermissions);
		}

		public void DeleteHistory()
		{
			// The file goes first, then each list is emptied. The keys stay, so later messages
			// from these friends are still stored.
			File.Delete(_chatHistoryFilePath);
			foreach (var chatMessage in _chatMessages)
			{
				chatMessage.Value.Clear();
			}
		}

		public bool FriendAllowsTeleport(long userId)
		{
			UserInfo info;

			// Users not in AllUsers give false.
			return AllUsers.TryGetValue(userId, out info) && info.AllowsTeleport;
		}

		public void FriendChat(long userId, string message)
		{
			const FriendshipAction friendshipAction = FriendshipAction.Chat;

			// The checks run in order: Approved status, chat enabled, length limit, then
			// non-empty. Each failure logs an error. The length and empty checks also raise
			// ActionFailed.
			if (!CheckStatus(userId, FriendshipStatus.Approved, friendshipAction))
			{
				return;
			}

			if (!_options.EnableChat)
			{
				SLogger.LogError(SLogger.LogComponents.Friendship,
					"Can't send private chat message if Parental Control is enabled");
				return;
			}

			if (message.Length > MaxMessageLength)
			{
				SLogger.LogError(SLogger.LogComponents.Friendship,
					"Message length is greater than max message length");
				OnActionFailed(friendshipAction);
				return;
			}

			if (string.IsNullOrEmpty(message))
			{
				SLogger.LogError(SLogger.LogComponents.Friendship,"Message is empty");
				OnActionFailed(friendshipAction);
				return;
			}

			_processActionService.FriendChat(userId, message);
			// The message is recorded only after it is handed to the server. Own messages are
			// stored as already read.
			AddMessage(userId, message, true);
		}

		public void FriendshipReply(long userId, bool isAccepted, FriendPermissions permissions)
		{
			var friendshipAction = FriendshipAction.Chat;
			// A reply is allowed only while the friendship is Pending.
			if (!CheckStatus(userId, FriendshipStatus.Pending, friendshipAction))
			{
				return;
			}

			_processActionService.FriendshipReply(userId, isAccepted, permissions);
		}

		public void FriendshipReply(long userId, bool isAccepted, bool allowsEdit, bool allowsTeleport)
		{
			var friendPermissions = CreateFriendPermissions(allowsEdit, allowsTeleport);
			FriendshipReply(userId, isAccepted, friendPermissions);
		}

		public void FriendshipRequest(long userId, FriendPermissions permissions = FriendPermissions.All)
		{
			const FriendshipAction friendshipAction = FriendshipAction.FriendshipRequest;
			// Requires status None, which GetFriendshipStatus also returns for any user not in
			// AllUsers.
			if (!CheckStatus(userId, FriendshipStatus.None, friendshipAction))
			{
				return;
			}

			_processActionService.FriendshipRequest(userId, permissions);
		}

		public void FriendshipRequest(long userId, bool allowsEdit, bool allowsTeleport)
		{
			var friendPermissions = CreateFriendPermissions(allowsEdit, allowsTeleport);

			FriendshipRequest(userId, friendPermissions);
		}

		public List<ChatMessage> GetChatHistory(long userId, bool markAsRead = false)
		{
			List<ChatMessage> chatMessages;
			// Users without a chat entry get null. With markAsRead, every message is flagged read
			// and the file is rewritten; without it nothing is written.
			if (_chatMessages.TryGetValue(userId, out chatMessages) && markAsRead)
			{
				foreach (var chatMessage in chatMessages)
				{
					chatMessage.IsRead = true;
				}

				SerializeChatHistory();
			}

			return chatMessages;
		}

		public FriendshipStatus GetFriendshipStatus(long userId)
		{
			UserInfo info;
			if (AllUsers.TryGetValue(userId, out info))
			{
				return info.Status;
			}

			return FriendshipStatus.None;
		}

		public string GetInviteToPlayMessageFromPlayer(long userId)
		{
			// Returns the stored invite text, or null when this user has no pending invite.
			return _usersInvitingToPlay.ContainsKey(userId) ? _usersInvitingToPlay[userId] : null;
		}

		public bool HasUnreadMessages(long userId)
		{
			var history = GetChatHistory(userId);

			if (history == null)
			{
				SLogger.LogError(SLogger.LogComponents.Friendship,"History cannot be null here");
				return false;
			}

			// Only the newest message decides the result, so a history of unread then read counts
			// as read.
			ChatMessage latestMessage = history.LastOrDefault();

			return latestMessage != null && !latestMessage.IsRead;
		}

		public void InviteFriendToPlay(long userId, string invitationMessage)
		{
			if (invitationMessage == null || invitationMessage.Trim() == string.Empty)
			{
				// A null, empty or whitespace-only text is replaced by the localized default,
				// formatted with the player's own nickname.
				invitationMessage = string.Format(Planet.Enums.LangResources.Friendship.DefaultInviteToPlay, _options.Nickname);
			}

			_processActionService.InviteFriendToPlay(userId, invitationMessage);
		}

		public bool IsFriendOnlineOrAway(long userId)
		{
			var isFriendOnlineOrAway = false;

			UserInfo info;
			if (AllUsers.TryGetValue(userId, out info))
			{
				isFriendOnlineOrAway = info.IsOnline || info.IsAway;
			}
			else
			{
				SLogger.LogError(SLogger.LogComponents.Friendship,"Can't find friend with such id");
			}

			return isFriendOnlineOrAway;
		}

		public void RequestNewFriendPermissions(long userId, FriendPermissions newFriendPermissions)
		{
			var previousPermissions = FriendPermissions.None;

			UserInfo user;
			if (AllUsers.TryGetValue(userId, out user))
			{
				previousPermissions = user.Permissions;
			}

			// New flags are added to the friend's current ones, never removed. If the current set
			// is AllowTeleport and AllowChunkEdit is requested, both are sent. An unknown user
			// sends just the new flags, which the Approved check in ChangeFriendshipPermission
			// then rejects.
			previousPermissions |= newFriendPermissions;

			ChangeFriendshipPermission(userId, previousPermissions);
		}

		public void ResetInvitationForPlayer(UserInfo userInfo)
		{
			userInfo.IsInvitingToPlay = false;
			// Clears the flag on the given object and the map entry, so UpdateIntivationStatus
			// will not set the flag again.
			_usersInvitingToPlay.Remove(userInfo.Id);
		}

		public void SearchUser(string nickname)
		{
			_processActionService.FindUser(nickname);
		}

		private void ProcessEventServiceOnActionFailed(ActionError actionError, pMessage.Type type)
		{
			FriendshipAction action = FriendshipAction.None;
			// Maps the failed server message type to a friendship action. Types not listed leave
			// None and are ignored without logging.
			switch (type)
			{
				case pMessage.Type.FIND_USER_ACTION:
				{
					action = FriendshipAction.Search;
					break;
				}

				case pMessage.Type.FRIENDSHIP_REQUEST_ACTION:
				{
					action = FriendshipAction.FriendshipRequest;
					break;
				}

				case pMessage.Type.FRIENDSHIP_REPLY_ACTION:
				{
					action = FriendshipAction.ApproveFriendship;
					break;
				}

				case pMessage.Type.CANCEL_FRIENDSHIP_ACTION:
				{
					action = FriendshipAction.CancelFriendship;
					break;
				}

				case pMessage.Type.FRIEND_CHAT_ACTION:
				{
					action = FriendshipAction.Chat;
					break;
				}

				case pMessage.Type.TELEPORT_ACTION:
				{
					action = FriendshipAction.Teleport;
					break;
				}
			}

			if (action == FriendshipAction.None)
			{
				return;
			}

			SLogger.LogError(SLogger.LogComponents.Friendship, string.Format("{0} is failed with error: {1}", action, actionError));
			// Teleport failures are logged and raised, but they are not sent as a problem report.
			if (action != FriendshipAction.Teleport)
			{
				ProblemReportSender.SendReportAProblem(string.Format("{0} is failed with error: {1}", action, actionError));
			}
			OnActionFailed(action);
		}

		private void ProcessEventServiceOnFindUserSucceeded(List<pUser> pUserInfos)
		{
			SLogger.Log(SLogger.LogComponents.Friendship,()=>"ProcessEventServiceOnFindUserSucceeded");
			var dict = new Dictionary<long, UserInfo>();

			foreach (var pUserInfo in pUserInfos)
			{
				UserInfo user;
				// An existing UserInfo from AllUsers is reused so its status and invite flag stay
				// current. Unknown users get a new object whose status is None.
				if (!AllUsers.TryGetValue(pUserInfo.id, out user))
				{
					user = new UserInfo(pUserInfo, GetFriendshipStatus(pUserInfo.id));
				}

				UpdateIntivationStatus(user);

				// Dictionary.Add throws ArgumentException if the server list repeats an id.
				dict.Add(pUserInfo.id, user);

				SLogger.Log(SLogger.LogComponents.Friendship, () => "Found user: " + pUserInfo.nickname);
			}

			OnFindUserSucceeded(dict);
		}

		private void ProcessEventServiceOnFriendChat(long userId, string message, bool inviteToPlay)
		{
			SLogger.Log(SLogger.LogComponents.Friendship,()=>string.Format("ProcessEventServiceOnFriendChat [userId: {0}; message: {1}]", userId, message));

			UserInfo userInfo;
			// A sender outside AllUsers or not Approved is only logged. The message still goes to
			// AddMessage, which stores it only if a chat list exists for that id.
			if (!AllUsers.TryGetValue(userId, out userInfo) || userInfo.Status != FriendshipStatus.Approved)
			{
				SLogger.LogError(SLogger.LogComponents.Friendship,"User that sent a message isn't in Approved list. This shouldn't happen ©");
			}

			AddMessage(userId, message, false);
			if (inviteToPlay)
			{
				// Overwrites any earlier invite text. userInfo may be null here, which
				// UpdateIntivationStatus tolerates.
				_usersInvitingToPlay[userId] = message;
				UpdateIntivationStatus(userInfo);
				// The friend list is refreshed only when the sender is the user currently selected
				// in the UI.
				if (SelectedUserId == userId)
				{
					OnFriendListUpdated();
				}
			}
		}

		private void ProcessEventServiceOnFriendList(List<pFriend> pFriends)
		{
			// A full rebuild: every UserInfo is recreated from the server data, and invite flags
			// are reapplied from _usersInvitingToPlay.
			AllUsers.Clear();

			SLogger.Log(SLogger.LogComponents.Friendship,
				() => string.Format("ProcessEventServiceOnFriendList [approved: {0}; pending: {1}]", pFriends.Count(i => i.status == pFriendStatus.APPROVED), pFriends.Count(i => i.status == pFriendStatus.PENDING)));

			foreach (var pFriend in pFriends)
			{
				var friend = new UserInfo(pFriend);
				UpdateIntivationStatus(friend);

				AllUsers.Add(friend.Id, friend);

				// Chat lists are created only for approved friends. An existing list, including
				// one restored from the file, is kept.
				if (pFriend.status == pFriendStatus.APPROVED && !_chatMessages.ContainsKey(friend.Id))
				{
					_chatMessages.Add(friend.Id, new List<ChatMessage>());
				}

				SLogger.Log(SLogger.LogComponents.Friendship,
					()=>string.Format("{0}: [{1}:{2} | is online: {3}:{4}]", friend.Status, friend.Id, friend.Nickname, pFriend.user.statusSpecified, friend.IsOnline));
			}

			// remove deleted friends
			var deletedFriends = _chatMessages.Keys.Except(pFriends.Select(t => t.user.id)).ToList();
			// Any chat key whose id is missing from the server list is dropped. With keys {1, 2}
			// and a list holding only user 1, user 2's history is removed.
			foreach (var id in deletedFriends)
			{
				SLogger.Log(SLogger.LogComponents.Friendship,()=> string.Format("Removed from chat messages: {0}", id));

				_chatMessages.Remove(id);
			}

			// The file is rewritten only when something was removed.
			if (deletedFriends.Count > 0)
			{
				SerializeChatHistory();
			}

			OnFriendListUpdated();
		}

		private void ProcessEventServiceOnFriendshipCancelled(pUser userInfo)
		{
			SLogger.Log(SLogger.LogComponents.Friendship,
				() => string.Format("ProcessEventServiceOnFriendshipCancelled [id: {0}; nickname: {1}]", userInfo.id, userInfo.nickname));

			// History is dropped in memory only; the file keeps it until the next save.
			RemoveChatHistory(userInfo.id);

			OnFriendshipCancelled(userInfo);

			// Player can re-invite to play and/or accept friendship
			_usersInvitingToPlay.Remove(userInfo.id);
		}

		private void ProcessEventServiceOnFriendshipReply(pUser userInfo, bool isAccepted,
			FriendPermissions approvedPermissions)
		{
			SLogger.Log(SLogger.LogComponents.Friendship,
				()=> string.Format("{0} {1}", userInfo.nickname, isAccepted ? "added you to friends" : "refused your friendship"));

			OnFriendshipReplied(userInfo, isAccepted, approvedPermissions);
		}

		private void ProcessEventServiceOnFriendshipRequest(pUser userInfo, FriendPermissions requestedPermissions)
		{
			SLogger.Log(SLogger.LogComponents.Friendship,()=>"ProcessEventServiceOnFriendshipRequest");

			OnFriendshipRequested(userInfo, requestedPermissions);
		}

		private void ProcessEventServiceOnFriendUpdated(pFriend friendInfo, bool showAlert)
		{
			UserInfo user;
			if (AllUsers.TryGetValue(friendInfo.user.id,out user))
			{
				if (friendInfo.requested_permissionsSpecified)
				{
					// Case 1: If 'requested_permissions' sent from a server if it is different from actual permissions, show 'Possibly this friend...' PopUp.
					if (user.RequestedPermissions != (FriendPermissions) friendInfo.requested_permissions)
					{
						OnPermissionsChangeRequested(friendInfo.user);
					}
				}

				user.Update(friendInfo);
				UpdateIntivationStatus(user);

				// Uses the online state after the update, so an alert for a friend who just went
				// offline is suppressed.
				var showPermissionsChangesAlert = user.IsOnline && showAlert;

				SLogger.Log(SLogger.LogComponents.Friendship,()=>string.Format("ProcessEventServiceOnFriendUpdated [id: {0}; nickname: {1}; skin: {2}; isOnline: {3}]",
					friendInfo.user.id, friendInfo.user.nickname, friendInfo.user.skin, friendInfo.user.status == pUserStatus.ONLINE));

				OnFriendUpdated(friendInfo, showPermissionsChangesAlert);
			}
			else
			{
				SLogger.LogError(SLogger.LogComponents.Friendship,
					string.Format("Can't find user in AllUsers collection [id: {0}; nickname: {1}; skin: {2}; isOnline: {3}]",
						friendInfo.user.id, friendInfo.user.nickname, friendInfo.user.skin, friendInfo.user.status == pUserStatus.ONLINE));
			}
		}

		private void ProcessEventServiceOnUpdatePlayerInfo(pPlayer playerInfo)
		{
			if (playerInfo.in_battle_till_tickSpecified)
			{
				// The flag changes only when the server sends the tick; otherwise the previous
				// value stays.
				IsInBattle = playerInfo.in_battle_till_tick > 0;
			}
		}

		protected virtual void OnPermissionsChangeRequested(protocol.pUser userInfo)
		{
			Action<protocol.pUser> handler = PermissionsChangeRequested;
			if (handler != null)
			{
				handler(userInfo);
			}
		}

		private void AddMessage(long userId, string message, bool isMine)
		{
			// With chat disabled, nothing happens: LastChattedUser, the Chatted event and the file
			// save are all skipped.
			if (!_options.EnableChat)
			{
				return;
			}

			LastChattedUser = userId;

			if (_chatMessages.ContainsKey(userId))
			{
				// A message counts as read if it is the player's own or comes from the currently
				// selected user.
				_chatMessages[userId].Add(new ChatMessage(message, isMine,isMine || userId == SelectedUserId));
			}
			else
			{
				SLogger.LogError(SLogger.LogComponents.Friendship,"_chatMessage doesn't contain such userId. This shouldn't happen.");
			}

			// Chatted is raised and the file is saved even when the message was not stored because
			// the user had no chat list.
			OnChatted(userId, message, isMine);
			SerializeChatHistory();
		}

		private bool CheckStatus(long targetUserId, FriendshipStatus status, FriendshipAction action)
		{
			var result = GetFriendshipStatus(targetUserId);

			// Requires an exact match. For example, a Pending user fails a check that expects
			// Approved.
			if (result != status)
			{
				SLogger.LogError(SLogger.LogComponents.Friendship,string.Format("Can't {0} for user with status: {1}", action, result));
				return false;
			}

			return true;
		}

		private FriendPermissions CreateFriendPermissions(bool allowsEdit, bool allowsTeleport)
		{
			FriendPermissions permissions = FriendPermissions.None;
			if (allowsEdit)
			{
				permissions |= FriendPermissions.AllowChunkEdit;
			}

			if (allowsTeleport)
			{
				permissions |= FriendPermissions.AllowTeleport;
			}

			return permissions;
		}

		private long GetFirstUnreadUserId()
		{
		    // Returns the first match in the dictionary's enumeration order, not necessarily the
		    // oldest or newest chat.
		    foreach (var chatMessage in _chatMessages)
		    {
		        if (HasUnreadMessages(chatMessage.Key))
		        {
		            return chatMessage.Key;
		        }
		    }

		    return long.MinValue;
		}

		private void OnActionFailed(FriendshipAction action)
		{
			Action<FriendshipAction> handler = ActionFailed;
			if (handler != null)
			{
				handler(action);
			}
		}

		private void OnChatted(long userId, string message, bool isMine)
		{
			Action<long, string, bool> handler = Chatted;
			if (handler != null)
			{
				handler(userId, message, isMine);
			}
		}

		private void OnFindUserSucceeded(Dictionary<long, UserInfo> result)
		{
			Action<Dictionary<long, UserInfo>> handler = FindUserSucceeded;
			if (handler != null)
			{
				handler(result);
			}
		}

		private void OnFriendListUpdated()
		{
			Action handler = FriendListUpdated;
			if (handler != null)
			{
				handler();
			}
		}

		private void OnFriendshipCancelled(pUser source)
		{
			Action<pUser> handler = FriendshipCancelled;
			if (handler != null)
			{
				handler(source);
			}
		}

		private void OnFriendshipReplied(pUser source, bool isAccepted, FriendPermissions approvedPermissions)
		{
			Action<pUser, bool, FriendPermissions> handler = FriendshipReplied;
			if (handler != null)
			{
				handler(source, isAccepted, approvedPermissions);
			}
		}

		private void OnFriendshipRequested(pUser info, FriendPermissions requestedPermissions)
		{
			Action<pUser, FriendPermissions> handler = FriendshipRequested;
			if (handler != null)
			{
				handler(info, requestedPermissions);
			}
		}

		private void OnFriendUpdated(pFriend source, bool notify)
		{
			Action<pFriend, bool> handler = FriendUpdated;
			if (handler != null)
			{
				handler(source, notify);
			}
		}

		private void RemoveChatHistory(long userId)
		{
			// Affects memory only; callers decide when the file is rewritten.
			if (_chatMessages.ContainsKey(userId))
			{
				_chatMessages.Remove(userId);
			}
		}

		private void UpdateIntivationStatus(UserInfo user)
		{
			// Null is accepted because chat senders may be missing from AllUsers.
			if (user != null)
			{
				user.IsInvitingToPlay = _usersInvitingToPlay.ContainsKey(user.Id);
			}
		}


		#region Chat History

		private void DeserializeChatHistory()
		{
		    try
		    {
		        // OpenOrCreate makes an empty file when none exists. A zero length then returns
		        // early, keeping the empty dictionary set by the field initializer.
		        using (var fs = new FileStream(_chatHistoryFilePath, FileMode.OpenOrCreate))
		        {
		            if (fs.Length == 0)
		            {
		                return;
		            }

		            var formatter = new global::System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
		            // The binder limits which types the stream may name. A rejected type throws
		            // SerializationException, which the general catch below handles.
		            formatter.Binder = new ChatHistoryBinder();
		            _chatMessages = (Dictionary<long, List<ChatMessage>>)formatter.Deserialize(fs);

                    // Resumes with the first friend who still has an unread message, or
                    // long.MinValue if there is none.
                    LastChattedUser = GetFirstUnreadUserId();
		        }
		    }
            catch (InvalidCastException)
            {
                SLogger.LogWarning(SLogger.LogComponents.Friendship, () => "Format changed. Deleting chat history file");
                // A stored object that is not the expected dictionary type ends here. The file is
                // removed and the in-memory dictionary stays empty.
                File.Delete(_chatHistoryFilePath);
            }
            catch (Exception ex)
            {
                // Any other read failure also deletes the file, so the same contents are not read
                // again on the next start.
                File.Delete(_chatHistoryFilePath);
                SLogger.LogException(SLogger.LogComponents.Friendship, ex);
            }
        }

		private void SerializeChatHistory()
		{
			try
			{
				// Create truncates the file, and the whole dictionary is written on each call. A
				// failure is only logged, and the in-memory history is unchanged.
				using (var fs = new FileStream(_chatHistoryFilePath, FileMode.Create))
				{
					var formatter = new global::System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
					formatter.Serialize(fs, _chatMessages);
				}
			}
			catch (Exception ex)
			{
				SLogger.LogException(SLogger.LogComponents.Friendship, ex);
			}
		}

		private sealed class ChatHistoryBinder : global::System.Runtime.Serialization.SerializationBinder
		{
			public override Type BindToType(string assemblyName, string typeName)
			{
				// Resolves the exact name recorded in the stream. Names that cannot be resolved
				// are rejected the same way as disallowed types.
				var type = Type.GetType(string.Format("{0}, {1}", typeName, assemblyName), false);
				if (type == null || !IsAllowed(type))
				{
					throw new global::System.Runtime.Serialization.SerializationException(
						string.Format("Type is not allowed in chat history: {0}", typeName));
				}

				return type;
			}

			private static bool IsAllowed(Type type)
			{
				// Arrays are judged by their element type, so long[] passes and an array of a
				// disallowed type fails.
				if (type.IsArray)
				{
					return IsAllowed(type.GetElementType());
				}

				if (type.IsGenericType)
				{
					var definition = type.GetGenericTypeDefinition();
					// Generic types pass only if their definition is a System.Collections.Generic
					// type from List's assembly and every type argument also passes. For example,
					// List<ChatMessage> passes because ChatMessage is in an allowed assembly.
					if (definition.Assembly != typeof(List<>).Assembly || definition.Namespace != "System.Collections.Generic")
					{
						return false;
					}

					return type.GetGenericArguments().All(IsAllowed);
				}

				// Non-generic types pass if they are primitives, string, DateTime, TimeSpan or
				// decimal, or if they come from the assembly that defines ChatMessage.
				return type.IsPrimitive
					|| type == typeof(string)
					|| type == typeof(DateTime)
					|| type == typeof(TimeSpan)
					|| type == typeof(decimal)
					|| type.Assembly == typeof(ChatMessage).Assembly;
			}
		}

		#endregion
	}
}
