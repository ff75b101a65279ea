/*
 * UserInfo wraps a protocol user record with friendship status, permission flags and a filter
 * bitmask. FriendshipItemsListViewModel keeps these records in a dictionary keyed by user id. From
 * it, the list model builds a lazily cached row list that is sorted and filtered. Its Update
 * forwards a friend record to the matching UserInfo and clears the cache, and setting Filter
 * clears the cache too. Initialize must run before Update or Contains, because both use the
 * dictionary it stores.
 */
using System.Collections.Generic;
using System.Linq;
using Planet.Enums;
using Planet.Model.View.Game.Windows;
using Planet.Model.View.Game.Windows.ListWindows;
using Planet.Tools;

namespace Planet.Model.View.Friendship
{
    /// <summary>
    /// A single user as the friendship list shows them; most properties read straight from the
    /// current protocol record.
    /// </summary>
    public class UserInfo
    {
        private protocol.pUser _info;
        /// <summary>
        /// Starts at Default. The Friends or Pending bit is added from the friend status, and the
        /// OnlineOrAway bit is added or removed on each Update.
        /// </summary>
        private FriendshipFilter _filter = FriendshipFilter.Default;
	    public bool AllowsChunksEdit
	    {
	        get
	        {
	            return Permissions.HasFlagFast(FriendPermissions.AllowChunkEdit);
	        }
		}
	    public bool AllowsTeleport
	    {
	        get
	        {
	            return Permissions.HasFlagFast(FriendPermissions.AllowTeleport);
	        }
        }
        public FriendshipFilter Filter
	    {
	        get
	        {
	            return _filter;
	        }
            private set
            {
                _filter = value;
            }
	    }
	    public long Id
	    {
	        get
	        {
	            return _info.id;
	        }
		}
	    public bool IsApproveStarted
	    {
	        get; set;
	    }
	    public bool IsAway
	    {
	        get { return _info.status == protocol.pUserStatus.AWAY; }
	    }
	    public bool IsEditChunksPermissionRequestSent
	    {
	        get; set;
	    }
	    public bool IsOnline
        {
	        get { return _info.status == protocol.pUserStatus.ONLINE; }
	    }
	    public bool IsOnMap
	    {
	        get
	        {
	            return Room != null;
	        }
		}
	    public bool IsRequestingChunksEditPermission
	    {
	        get
	        {
	            return IsRequestingPermissions && RequestedPermissions.HasFlagFast(FriendPermissions.AllowChunkEdit);
	        }
		}
	    public bool IsRequestingPermissions
	    {
	        get;
	        private set;
	    }
	    public bool IsRequestingTeleportPermission
	    {
	        get
	        {
	            return IsRequestingPermissions && RequestedPermissions.HasFlagFast(FriendPermissions.AllowTeleport);
	        }
		}
	    public bool IsTeleportPermissionRequestSent
	    {
	        get; set;
	    }
	    /// <summary>
	    /// Yields int.MinValue when the record has no client mode specified.
	    /// </summary>
	    public int ModeId
	    {
	        get
	        {
	            return _info.client_modeSpecified ? _info.client_mode : int.MinValue;
	        }
		}
	    public string Nickname
	    {
	        get
	        {
	            return _info.nickname;
	        }
		}
	    public FriendPermissions Permissions
	    {
	        get;
	        private set;
	    }
	    public FriendPermissions RequestedPermissions
	    {
	        get;
	        private set;
	    }
	    public protocol.pRoom Room
	    {
	        get
	        {
	            return _info.room;
	        }
		}
	    public int ServerId
	    {
	        get
	        {
	            return _info.server_id;
	        }
		}
	    public long Skin
	    {
	        get
	        {
	            return _info.skin;
	        }
		}
	    public FriendshipStatus Status
	    {
	        get;
	        private set;
	    }

	    public bool IsInvitingToPlay
	    {
	        get; set;
	    }

        /// <summary>
        /// Update runs first to store the record, permissions and online bit. Only APPROVED and
        /// PENDING then set Status and a filter bit; any other friend status leaves Status at its
        /// default and adds neither bit.
        /// </summary>
        public UserInfo(protocol.pFriend friend)
        {
            Update(friend);
	        switch (friend.status)
	        {
	            case protocol.pFriendStatus.APPROVED:
	                Status = FriendshipStatus.Approved;
	                Filter |= FriendshipFilter.Friends;
	                break;
	            case protocol.pFriendStatus.PENDING:
	                Status = FriendshipStatus.Pending;
	                Filter |= FriendshipFilter.Pending;
	                break;
	        }
        }

        /// <summary>
        /// A placeholder user with id -1 and status None, used as the payload of the global-search
        /// row.
        /// </summary>
        public UserInfo()
        {
            _info = new protocol.pUser { id = -1 };
            Status = FriendshipStatus.None;
        }

        /// <summary>
        /// Sets only the record and the given status; it adds no filter bits beyond Default and no
        /// permissions.
        /// </summary>
        public UserInfo(protocol.pUser userInfo, FriendshipStatus status)
        {
            UpdateUserInfo(userInfo);
            Status = status;
        }

        public void Update(protocol.pFriend friend)
        {
            UpdateUserInfo(friend.user);
            if (friend.permissionsSpecified)
            {
                var permissions = (FriendPermissions)friend.permissions;
                
                // When a permission flag changes in either direction, the matching request-sent
                // flag is cleared. For example, AllowTeleport turning on resets
                // IsTeleportPermissionRequestSent.
                if (Permissions.HasFlagFast(FriendPermissions.AllowChunkEdit) != permissions.HasFlagFast(FriendPermissions.AllowChunkEdit))
                {
                    IsEditChunksPermissionRequestSent = false;
                }
                if (Permissions.HasFlagFast(FriendPermissions.AllowTeleport) != permissions.HasFlagFast(FriendPermissions.AllowTeleport))
                {
                    IsTeleportPermissionRequestSent = false;
                }                
                
                Permissions = permissions;
            }
	        // RequestedPermissions keeps its last value when the record carries none. The
	        // requesting properties stay false then, because they also test
	        // IsRequestingPermissions.
	        IsRequestingPermissions = friend.requested_permissionsSpecified;
			if (friend.requested_permissionsSpecified)
            {
                RequestedPermissions = (FriendPermissions)friend.requested_permissions;
	        }

	        SLogger.Log(SLogger.LogComponents.Friendship, () => $"UserInfo.Update: [{friend.user.nickname} isOnline: {IsOnline}]");
            // Away counts as present for the filter, so the OnlineOrAway bit covers both statuses.
            if (IsOnline || IsAway)
            {
                Filter |= FriendshipFilter.OnlineOrAway;
            }
            else
            {
                Filter &= ~FriendshipFilter.OnlineOrAway;
            }
        }

        /// <summary>
        /// An incoming OFFLINE status is overwritten on the incoming object with the previously
        /// stored status. On the first call there is no stored record, so OFFLINE stays.
        /// </summary>
        private void UpdateUserInfo(protocol.pUser info)
        {
            var previousStatus = protocol.pUserStatus.OFFLINE;
            if (_info != null)
            {
                previousStatus = _info.status;
            }

            _info = info;

            if (_info.status == protocol.pUserStatus.OFFLINE)
            {
                _info.status = previousStatus;
            }
        }
    }

    /// <summary>
    /// Row source for the friends window. Items is a cache that is rebuilt after Reset, a Filter
    /// change or an Update.
    /// </summary>
    internal class FriendshipItemsListViewModel : IFriendshipItemsListViewModel
    {
        private IDictionary<long, UserInfo> _dictionary;
        private FriendshipFilter _filter = FriendshipFilter.Default;
        private List<Couple<string, object>> _items;

        public FriendshipItemsListViewModel()
        {
            SearchText = string.Empty;
        }

        public FriendshipFilter Filter
        {
            get
            {
                return _filter;
            }
            set
            {
                _filter = value;
                Reset();
            }
        }

        public string SearchText
        {
            get;
            set;
        }

        public UserInfo SelectedUser
        {
            get;
            set;
        }

        public List<Couple<string, object>> Items
        {
            get
            {
                // Nothing is built until Initialize has supplied a dictionary; before that, Items
                // returns null.
                if (_items == null && _dictionary != null)
                {
                    _items = new List<Couple<string, object>>(_dictionary.Count);
                    // Sorting on a bool in descending order puts true first. The order is pending
                    // users, then online users, then approved friends, and finally nickname
                    // ascending.
                    foreach (var info in _dictionary.Values.OrderByDescending(i => i.Status == FriendshipStatus.Pending).ThenByDescending(i => i.IsOnline).ThenByDescending(i => i.Status == FriendshipStatus.Approved).ThenBy(i => i.Nickname))
                    {
                        // The list's Filter is the flag tested against each user's Filter, so the
                        // list's bits are matched inside the user's bits.
                        if (info.Filter.HasFlagFast(Filter))
                        {
                            _items.Add(new Couple<string, object>(info.Nickname, info));
                        }
                    }
                    // With LocalSearch set, a trailing global-search row is appended whose payload
                    // is the id -1 placeholder user.
                    if (Filter.HasFlagFast(FriendshipFilter.LocalSearch))
                    {
                        _items.Add(new Couple<string, object>(LangResources.Friendship.GlobalSearch, new UserInfo()));
                    }
                }
                return _items;
            }
        }

        /// <summary>
        /// Assigning Filter through its setter also clears the cached rows. SelectedUser is then
        /// rebound to the new dictionary's instance with the same id, or set to null if that id is
        /// gone.
        /// </summary>
        public void Initialize(IDictionary<long, UserInfo> dictionary, FriendshipFilter filter)
        {
            _dictionary = dictionary;
            Filter = filter;

            if (SelectedUser != null)
            {
                SelectedUser = dictionary.ContainsKey(SelectedUser.Id) ? dictionary[SelectedUser.Id] : null;
            }
        }

        /// <summary>
        /// Ids missing from the dictionary are logged as errors and never added.
        /// </summary>
        public void Update(protocol.pFriend friend)
        {
            var id = friend.user.id;
            if (_dictionary.ContainsKey(id))
            {
                _dictionary[id].Update(friend);
                Reset();
            }
            else
            {
                SLogger.LogError(SLogger.LogComponents.Friendship, $"Missing user with id: {id}");
            }
        }

        public bool Contains(long userId)
        {
            return _dictionary.ContainsKey(userId);
        }

        /// <summary>
        /// Returns the row position of the user; for an id not found, it returns Items.Count. For
        /// example, with rows A, B and C, C's id gives 2 and an unknown id gives 3.
        /// </summary>
        public int GetIndexOfUserId(long userId)
        {
            var i1 = 0;
            foreach (var item in Items)
            {
                var user = (UserInfo) item.Second;
                if (user.Id == userId)
                {
                    break;
                }
                i1++;
            }
            return i1;
        }

        public bool IsValid(object value)
        {
            return true;
        }

        public void Reset()
        {
            _items = null;
        }
    }
}
