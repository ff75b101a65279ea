/*
 * List-window model of users keyed by long id, with a settable filter, search text and selected
 * user. Update applies a pFriend record, and lookups test membership or return the index for a
 * user id.
 */
using System.Collections.Generic;
using Planet.Enums;
using Planet.Model.View.Game.Windows.ListWindows;
using Planet.Tools;
using protocol;

namespace Planet.Model.View.Friendship
{
    public interface IFriendshipItemsListViewModel : IListWindowViewModel
    {
        FriendshipFilter Filter { get; set; }
        string SearchText { get; set; }
        UserInfo SelectedUser { get; set; }
        void Initialize(IDictionary<long, UserInfo> dictionary, FriendshipFilter filter);
        void Update(pFriend info);
        bool Contains(long userId);
        int GetIndexOfUserId(long userId);
    }
}
