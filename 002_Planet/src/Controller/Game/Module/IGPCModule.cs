/*
 * Releasable contract for game-level processing. It reacts to HUD state changes, leaving the game,
 * options window closing, connection-required views and dig start, and it shows a respawn dialog.
 * LeaveGameWaitingType pairs a WaitingType with an int, separate from the delay in milliseconds
 * before leaving.
 */
using Planet.Enums;
using Planet.Enums.View;
using Planet.Tools;
using UnityEngine;
using Zenjector.Interface;

namespace Planet.Controller.Game.Module
{
	public interface IGPCModule : IReleasable
	{
		/// <summary>
		/// Returns a bool for a finger position given as a Vector2.
		/// </summary>
		bool CheckIntersectionBetweenBlockAndEnemies(Vector2 fingerPosition);
		Couple<WaitingType, int> LeaveGameWaitingType { get; }
		
		void ProcessHUDStateChange(bool state);
		void ProcessLeaveGame();
		void ProcessOptionsWindowClosed(OptionsItemType optionsItemType);
		void SetGameType(GameType gameType);
		void ShowRespawnDialog(string text);

		void ProcessConnectionRequiredViewClosed();
		void ProcessConnectionRequiredViewShown();
		int DelayBeforeLeavingGameInMilliseconds { get; }
		void ProcessDigStart();
	}
}
