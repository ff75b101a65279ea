/*
 * Lists the actions a saved game list item can request.
 */
namespace Planet.View.Enums
{
    public enum SavedGameListItemActionType
    {
        Play,
        Delete,
        UploadOnline
    }
}
