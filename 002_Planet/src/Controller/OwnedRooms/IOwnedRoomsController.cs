/*
 * Declares an interactable owned-rooms view whose Closed event hands back a pRoom.
 */
using System;
using protocol;

namespace Planet.Controller.OwnedRooms
{
    public interface IOwnedRoomsController : IInteractableViewController
    {
        event Action<pRoom> Closed;

        void ShowLastStateAndRefreshLikes();
    }
}
