/*
 * Actions on an owned room, implicitly 0 to 2: join, edit, delete.
 */
namespace Planet.Enums
{
    public enum OwnedRoomsAction
    {
        Join,
        Edit,
        Delete
    }
}
