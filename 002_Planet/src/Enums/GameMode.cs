/*
 * Session mode: None (0), Multiplayer (1) or Singleplayer (2).
 */
namespace Planet.Enums
{
    public enum GameMode
    {
        None = 0,
        Multiplayer = 1,
        Singleplayer = 2
    }
}
