/*
 * Lists two difficulty values; Normal comes first, so it is the default value 0.
 */
namespace Planet.Service.Singleplayer.Difficulty
{
    public enum DifficultyType
    {
        Normal,
        Peaceful
    }
}
