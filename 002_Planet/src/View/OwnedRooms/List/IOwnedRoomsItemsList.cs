/*
 * Items list of room entries, driven by the rooms items view model. It adds a label and a click
 * event that carries the room and the chosen action.
 */
using System;
using Planet.Model.View.OwnedRooms;
using Planet.View.Game.Windows.ListWindows.ItemsList;
using Planet.View.OwnedRooms.List;
using protocol;
using Zenjector.Interface;

namespace Planet.View.OwnedRooms.List
{
    public interface IOwnedRoomsItemsList<T> : IItemsList<T, IOwnedRoomsItemsListViewModel> where T : IOwnedRoomsListItem
    {
        event Action<pRoom, Planet.Enums.OwnedRoomsAction> Clicked;

        UILabel Label { get; }
    }
}
