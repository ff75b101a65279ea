namespace Planet.View.OwnedRooms.Partial
{
    /// <summary>
    /// Tab of the rooms the player visited lately.
    /// </summary>
    public interface IRecentRoomsPartialView : IOwnedRoomsPartialView
    {
    }
}
