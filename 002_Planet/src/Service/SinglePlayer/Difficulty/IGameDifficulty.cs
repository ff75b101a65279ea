/*
 * Exposes the current difficulty and a PeacefulMode flag, and changes the difficulty through a
 * setter method.
 */
namespace Planet.Service.Singleplayer.Difficulty
{
    public interface IGameDifficulty
    {
        DifficultyType CurrentDifficulty { get; }
        bool PeacefulMode { get; }

        void SetCurrentDifficultyType(DifficultyType type);
    }
}
