namespace Planet.View.OwnedRooms.List
{
    /// <summary>
    /// Room row that also shows when the room expires and its game type, with edit and delete buttons for own rooms.
    /// </summary>
    public interface IOwnedRoomsExtendedListItem : IOwnedRoomsListItem
    {
    }
}
