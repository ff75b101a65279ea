namespace Planet.View.OwnedRooms.Partial
{
    /// <summary>
    /// Tab of the player's own rooms; its action button creates a room.
    /// </summary>
    public interface IOwnMapsPartialView : IOwnedRoomsWithActionButtonPartialView
    {
    }
}
