/*
 * Holds the chosen difficulty. PeacefulMode is true only while it equals Peaceful, and until it is
 * set the enum's zero value applies.
 */
namespace Planet.Service.Singleplayer.Difficulty
{
	public class GameDifficulty : IGameDifficulty
	{
		public DifficultyType CurrentDifficulty { get; private set; }
		public bool PeacefulMode => CurrentDifficulty == DifficultyType.Peaceful;

		public void SetCurrentDifficultyType(DifficultyType type)
		{
			CurrentDifficulty = type;
		}
	}
}
