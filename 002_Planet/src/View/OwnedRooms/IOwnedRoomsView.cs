/*
 * Owned-rooms window contract built from partial views for creating rooms, finding rooms and own
 * maps. The caller switches state with SetState or the Show methods and fills lists per
 * OwnedRoomsFilter with SetListsContent. In return it gets item clicks carrying the room, action
 * and filter, list label clicks, and StateSet on state changes.
 */
using System;
using Planet.Enums;
using Planet.Model.View.OwnedRooms;
using Planet.View.OwnedRooms.Partial;
using protocol;

namespace Planet.View.OwnedRooms
{
    public interface IOwnedRoomsView : IOffsettableView
    {
        event Action<pRoom, OwnedRoomsAction, OwnedRoomsFilter> ItemClicked;
        event Action<OwnedRoomsFilter> ListLabelClicked;
        event Action<OwnedRoomWindowState> StateSet;

        ICreateOwnedRoomPartialView CreateOwnedRoomPartialView { get; }
        OwnedRoomWindowState CurrentState { get; }
        IFindRoomsPartialView FindRoomsPartialView { get; }
        IOwnMapsPartialView OwnMapsPartialView { get; }

        void RefreshLists();
        void SetListsContent(IOwnedRoomsItemsListViewModel roomItemsModel, OwnedRoomsFilter filter);
        void SetState(OwnedRoomWindowState state);
        void ShowCreateRoomWindow(pRoom room, bool edit);
        void ShowFindRoomsPartial();
        void ShowFriendsRoomsPartial();
        void ShowOwnMapsPartial();
        void ShowRecentRoomsPartial();
    }
}
