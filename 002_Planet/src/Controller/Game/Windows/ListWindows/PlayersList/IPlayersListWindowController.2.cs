using System;
using System.Collections.Generic;
using Planet.Enums.View;
using Planet.Model.Network.Multiplayer;

namespace Planet.Controller.Game.Windows.ListWindows.PlayersList
{
    /// <summary>
    /// Player list; RequestPlayersList asks the owner to fetch far players.
    /// </summary>
    public interface IPlayersListWindowController : IInteractableViewController
    {
        /// <summary>
        /// Reports the button used and the chosen player.
        /// </summary>
        event Action<WindowButtonType, EnemyInfo> Closed;
        event Action RequestPlayersList;

        void SetFarPlayers(List<EnemyInfo> enemyList);
        void Show();
    }
}
