namespace Planet.View.OwnedRooms.Partial
{
    /// <summary>
    /// Tab of the rooms of the player's friends.
    /// </summary>
    public interface IFriendsRoomsPartialView : IOwnedRoomsPartialView
    {
    }
}
