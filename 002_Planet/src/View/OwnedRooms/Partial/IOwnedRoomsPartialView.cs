/*
 * Partial view that holds an owned-rooms list of extended entries and is filled from a rooms items
 * view model.
 */
using Planet.Model.View.OwnedRooms;
using Planet.View.OwnedRooms.List;

namespace Planet.View.OwnedRooms.Partial
{
    public interface IOwnedRoomsPartialView : IView
    {
        IOwnedRoomsItemsList<IOwnedRoomsExtendedListItem> List { get; }

        void SetContents(IOwnedRoomsItemsListViewModel model);
    }
}
