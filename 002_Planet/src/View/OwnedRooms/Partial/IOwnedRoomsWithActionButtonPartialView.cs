/*
 * Extends the owned-rooms partial view with one parameterless event for its action button.
 */
using System;
using Planet.Enums;
using Planet.Model.View.OwnedRooms;
using Planet.View.OwnedRooms.List;
using protocol;

namespace Planet.View.OwnedRooms.Partial
{
    public interface IOwnedRoomsWithActionButtonPartialView : IOwnedRoomsPartialView
    {
        event Action ActionButtonClicked;
    }
}
