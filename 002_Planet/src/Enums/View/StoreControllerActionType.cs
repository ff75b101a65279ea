/*
 * Store controller actions: close (0) or show rent chunk (1).
 */
namespace Planet.Enums.View
{
    public enum StoreControllerActionType
    {
        Close = 0,
        ShowRentChunk = 1
    }
}
