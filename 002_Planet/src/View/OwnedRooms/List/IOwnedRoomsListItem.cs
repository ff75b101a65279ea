/*
 * Runtime-created room list entry whose click event passes the entry itself and the action picked.
 */
using System;
using Planet.Enums;
using Planet.View.Game.Shared;
using Planet.View.Game.Shared.ListItem;
using Zenjector.Interface;

namespace Planet.View.OwnedRooms.List
{
    public interface IOwnedRoomsListItem : IListItem, IRuntimeInstantiatedItem
    {
        event Action<IOwnedRoomsListItem, OwnedRoomsAction> Clicked;
    }
}
