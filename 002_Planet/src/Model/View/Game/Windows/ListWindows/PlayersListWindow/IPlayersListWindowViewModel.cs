/*
 * Player list window model initialized with a player id, name and skin; UpdateModel takes an
 * optional enemy list that defaults to null.
 */
using System.Collections.Generic;
using Planet.Model.Network.Multiplayer;

namespace Planet.Model.View.Game.Windows.ListWindows.PlayersListWindow
{
    public interface IPlayersListWindowViewModel : IListWindowViewModel
    {
        void InitializeModel(long playerId, string playerName, long skin);
        void UpdateModel(List<EnemyInfo> enemyList = null);
    }
}
