/*
 * Top bar buttons with explicit values 0 to 7, Menu first.
 */
namespace Planet.Enums.View
{
    public enum TopButtonsButtonType
    {
        Menu = 0,
        Chat = 1,
        ToggleChat = 2,
        Store = 3,
        PlayersList = 4,
        StoreStand = 5,
        Help = 6,
        Camera = 7
    }
}
