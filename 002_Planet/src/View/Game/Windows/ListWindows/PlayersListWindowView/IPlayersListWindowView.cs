/*
 * Players list window that adds events for going to friends, player item clicks carrying EnemyInfo
 * and player list requests, plus spinner show and hide.
 */
using System;
using Planet.Model.Network.Multiplayer;
using Planet.Model.View.Game.Windows.ListWindows.PlayersListWindow;

namespace Planet.View.Game.Windows.ListWindows.PlayersListWindowView
{
   public interface IPlayersListWindowView : IListWindowView<IPlayersListWindowViewModel>
   {
      event Action GoToFriendsClicked;
      event Action<EnemyInfo> ItemClicked;
      event Action RequestPlayersList;

      void HideSpinner();
      void ShowSpinner();
   }
}
