using Planet.Model.View.Game.Windows.ListWindows.PlayersListWindow;
using Planet.View.Game.Shared.ListItem.IconListItem;

namespace Planet.View.Game.Windows.ListWindows.ItemsList
{
   /// <summary>
   /// List of the players on the map, one row with the player's skin icon each.
   /// </summary>
   internal interface IPlayersListItemsList : IItemsList<IIconListItem, IPlayersListWindowViewModel>
   {
   }
}
