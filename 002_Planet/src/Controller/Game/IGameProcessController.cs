using System.Collections.Generic;
using Planet.Enums;
using Planet.Model.View.Friendship;
using Planet.Tools.Map;
using protocol;
using Zenjector.Interface;

namespace Planet.Controller.Game
{
	/// <summary>
	/// In-game lifecycle: joining, leaving, pausing and quitting a map. JoinMap's friendId defaults
	/// to long.MinValue when no friend is given, so a real id must never equal it. QuitGame's
	/// sendEventOnQuit defaults to true.
	/// </summary>
	public interface IGameProcessController : IReleasable
	{
		/// <summary>
		/// Occurs when game quits.
		/// </summary>
		event System.Action<UserInfo> GameQuit;
		/// <summary>
		/// Occurs when player switch to creative mode.
		/// </summary>
		event System.Action GoToCreative;

		/// <summary>
		/// Disables the controller.
		/// </summary>
		void Disable();
		/// <summary>
		/// Force quits the game and go to title.
		/// </summary>
		void ForceQuitToTitle();
		/// <summary>
		/// Enters the map.
		/// </summary>
		void JoinMap(pRoom room, int modeId, long friendId = long.MinValue);
		/// <summary>
		/// Leaves the map.
		/// </summary>
		void LeaveMap();
		/// <summary>
		/// Pause game and change game to menu.
		/// </summary>
		void PauseGame(bool isPaused);
		/// <summary>
		/// Processes the restore session.
		/// </summary>
		void ProcessRestoreSessionSucceeded();
		/// <summary>
		/// Quits the game.
		/// </summary>
		void QuitGame(bool sendEventOnQuit = true);
		/// <summary>
		/// Rejoins the map and change to creative.
		/// </summary>
		void RejoinMap(pPlayer playerInfo, List<Vector2i> chunkPositions);
		/// <summary>
		/// Sets the type of the game.
		/// </summary>
		void SetGameType(GameType gameType);
		/// <summary>
		/// Shows the HUD.
		/// </summary>
		void ShowHUD();
	}
}
