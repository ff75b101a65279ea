using Planet.Enums;
using Planet.Enums.View;
using Zenjector.Interface;

namespace Planet.Controller.Game.GameMenu
{
	/// <summary>
	/// In-game menu. Closed reports which GameMenuButtonType closed it, so listeners branch on that
	/// value rather than tracking clicks themselves.
	/// </summary>
	public interface IGameMenuController : IViewController, IReleasable
	{
		/// <summary>
		/// Occurs when game menu window closed.
		/// </summary>
		event System.Action<GameMenuButtonType> Closed;

		/// <summary>
		/// Disables achievements button if usc is not logged in.
		/// </summary>
		void DisableAchievementsButton();
		/// <summary>
		/// Disables chunk renting button
		/// </summary>
		void DisableChunkRent();
		/// <summary>
		/// Sets the type of the game.
		/// </summary>
		void SetGameType(GameType gameType);
		/// <summary>
		/// Setup window buttons
		/// </summary>
		void SetParameters(bool showChunkListButton, bool supportMap);
	}
}
