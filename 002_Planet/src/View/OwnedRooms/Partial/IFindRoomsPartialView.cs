/*
 * Room partial view with an action button and an input string that can be read and written.
 */
namespace Planet.View.OwnedRooms.Partial
{
    public interface IFindRoomsPartialView : IOwnedRoomsWithActionButtonPartialView
    {
        string InputValue { get; set; }
    }
}
