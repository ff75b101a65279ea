/*
 * List-window model of owned rooms. The filter is set together with the items through SetItems. It
 * reports whether it is initialized and exposes a Reversed flag alongside a Reverse method.
 */
using System.Collections.Generic;
using Planet.Enums;
using Planet.Model.View.Game.Windows.ListWindows;
using protocol;

namespace Planet.Model.View.OwnedRooms
{
    public interface IOwnedRoomsItemsListViewModel : IListWindowViewModel
    {
        OwnedRoomsFilter Filter { get; }
        bool Initialized { get; }
        bool Reversed { get; }
        List<Room> Rooms { get; }
        void Reverse();
        void SetItems(List<Room> items, OwnedRoomsFilter filter);
    }
}
