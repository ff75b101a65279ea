/*
 * Where user info was opened from: chat (0) or the player list (1).
 */
namespace Planet.Enums
{
    public enum UserInfoShowSource
    {
        Chat = 0,
        PlayersListWindow = 1
    }
}
