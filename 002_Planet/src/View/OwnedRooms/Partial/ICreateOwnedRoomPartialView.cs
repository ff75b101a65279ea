/*
 * Partial view that shows a room for creating or editing and takes a chosen template with its list
 * entry. It raises Saved with the room.
 */
using System;
using Planet.View.OwnedRooms.List;
using Planet.View.Shared.DropDown;
using protocol;

namespace Planet.View.OwnedRooms.Partial
{
    public interface ICreateOwnedRoomPartialView : IView
    {
        event Action<pRoom> Saved;

        void CloseDropDowns(DropDown<string> activeDropDown = null);
        void SetTemplateItem(pMapTemplate mapTemplate, ITemplateListItem templateListItem);
        void Show(pRoom room, bool edit);
    }
}
