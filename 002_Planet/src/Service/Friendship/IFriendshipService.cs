/*
 * Friend list and chat service. It sends friendship requests, replies, cancellations and
 * permission changes by user id, and keeps chat history with unread tracking. It searches users by
 * nickname and handles play invitations. Incoming changes arrive through events that carry
 * protocol user and friend objects. All known users are held as a dictionary from user id to
 * UserInfo, the same type that FindUserSucceeded delivers.
 */
using System;
using System.Collections.Generic;
using Planet.Enums;
using Planet.Model.View.Friendship;
using protocol;

namespace Planet.Service.Friendship
{
	public interface IFriendshipService
	{
		event Action FriendListUpdated;
		event Action<long, string, bool> Chatted;
		event Action<FriendshipAction> ActionFailed;
		event Action<protocol.pUser, FriendPermissions> FriendshipRequested;
		event Action<protocol.pUser, bool, FriendPermissions> FriendshipReplied;
		event Action<protocol.pUser> FriendshipCancelled;
		event Action<protocol.pUser> PermissionsChangeRequested;
		event Action<protocol.pFriend, bool> FriendUpdated;
		event Action<Dictionary<long, UserInfo>> FindUserSucceeded;

		/// <summary>
		/// Both the in-battle flag and the selected user id are settable by callers; the length
		/// limits are read-only.
		/// </summary>
		bool IsInBattle { get; set; }
		long SelectedUserId { get; set; }
		int MaxMessageLength { get; }
		int MaxPlayerNameLength { get; }
		bool HistoryExists { get; }
		bool HasAnyUnreadMessages { get; }
		long LastChattedUser { get; }
		Dictionary<long, UserInfo> AllUsers { get; }

		bool FriendAllowsTeleport(long userId);
		void FriendChat(long userId, string message);
		void FriendshipReply(long userId, bool isAccepted, FriendPermissions permissions);
		/// <summary>
		/// Each permission-taking operation has two overloads, one with a FriendPermissions value
		/// and one with separate edit and teleport booleans.
		/// </summary>
		void FriendshipReply(long userId, bool isAccepted, bool allowsEdit, bool allowsTeleport);
		void FriendshipRequest(long userId, FriendPermissions permissions);
		void FriendshipRequest(long userId, bool allowsEdit, bool allowsTeleport);
		void CancelFriendship(long userId);
		void ChangeFriendshipPermission(long userId, FriendPermissions friendPermissions);
		void ChangeFriendshipPermission(long userId, bool allowsEdit, bool allowsTeleport);
		void DeleteHistory();
		/// <summary>
		/// markAsRead defaults to false here, and that default applies to every call made through
		/// this interface.
		/// </summary>
		List<ChatMessage> GetChatHistory(long userId, bool markAsRead = false);
		FriendshipStatus GetFriendshipStatus(long userId);
		string GetInviteToPlayMessageFromPlayer(long userId);
		bool HasUnreadMessages(long userId);
		void InviteFriendToPlay(long userId, string invitationMessage);
		bool IsFriendOnlineOrAway(long userId);
		void RequestNewFriendPermissions(long userId, FriendPermissions newFriendPermissions);
		/// <summary>
		/// Takes a UserInfo object rather than a user id, unlike the other per-user methods.
		/// </summary>
		void ResetInvitationForPlayer(UserInfo userInfo);
		void SearchUser(string nickname);
	}
}
