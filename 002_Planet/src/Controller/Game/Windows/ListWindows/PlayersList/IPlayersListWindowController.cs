using System;
using Planet.Controller.Shared.Windows.ListWindow;
using Planet.Enums.View;
using protocol;
using Zenjector.Interface;
using System.Collections.Generic;
using Planet.Model.Network.Multiplayer;

namespace Planet.Controller.Game.Windows.ListWindows.PlayersList
{
	public interface IPlayersListWindowController : IListWindowController<pPlayer>, IInteractableViewController
	{
		/// <summary>
		/// Occurs when window closed.
		/// Reports the button used and the chosen player.
		/// </summary>
		event Action<WindowButtonType, EnemyInfo> Closed;

		event Action RequestPlayersList;

		void SetFarPlayers(List<EnemyInfo> enemyList);
		void Show();
	}
}
