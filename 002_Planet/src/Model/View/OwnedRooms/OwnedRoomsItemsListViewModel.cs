using System.Collections.Generic;
using System.Linq;
using Planet.Enums;
using Planet.Tools;

namespace Planet.Model.View.OwnedRooms
{
    /// <summary>
    /// One list of rooms of the owned rooms window (own, friends', top, newest, recent or found
    /// ones): the rooms as the server sent them, listed by name, in reverse order once Reverse is
    /// called. Until rooms are set the list is not initialized and holds nothing.
    /// </summary>
    internal class OwnedRoomsItemsListViewModel : IOwnedRoomsItemsListViewModel
    {
        private List<Couple<string, object>> _items;

        public OwnedRoomsFilter Filter { get; private set; }

        public bool Initialized => Rooms != null;

        public List<Couple<string, object>> Items
        {
            get
            {
                if (_items == null)
                {
                    var rooms = Rooms ?? new List<Room>();
                    var ordered = Reversed ? Enumerable.Reverse(rooms) : rooms;
                    _items = ordered.Select(room => new Couple<string, object>(room.PRoom.name, room)).ToList();
                }

                return _items;
            }
        }

        public bool Reversed { get; private set; }

        public List<Room> Rooms { get; private set; }

        public bool IsValid(object value)
        {
            return true;
        }

        public void Reset()
        {
            _items = null;
        }

        public void Reverse()
        {
            Reversed = !Reversed;
            Reset();
        }

        /// <summary>
        /// Null items leave the list uninitialized, as before a search.
        /// </summary>
        public void SetItems(List<Room> items, OwnedRoomsFilter filter)
        {
            Rooms = items;
            Filter = filter;
            Reset();
        }
    }
}
