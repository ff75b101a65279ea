/*
 * Releasable factory that builds view models for the crafting, player list and rented chunk
 * windows. Craft recipe models come back grouped by ItemCategory. UpdateCraftRecipesListViewModel
 * takes such a grouping and returns one of the same shape. The player list model is built from
 * enemy views keyed by long, plus a player's id, name and skin. The rented chunk model takes a
 * list of rented chunks.
 */
using System.Collections.Generic;
using Planet.Enums;
using Planet.Model.Craft;
using Planet.Model.View.Game.Toolbox.CraftWindow;
using Planet.Model.RentChunk;
using Planet.Model.View.Game.Windows.ListWindows.PlayersListWindow;
using Planet.Model.View.Game.Windows.ListWindows.RentedChunksListWindow;
using Planet.Tools;
using Planet.Tools.Map;
using Planet.View.Entity;
using Zenjector.Interface;

namespace Planet.Model.View
{
    public interface IViewModelFactory : IReleasable
	{
        IList<ICraftButtonViewModel> CreateCraftButtonModel(IRecipe recipe);
        IDictionary<ItemCategory, List<ICraftRecipesListViewModel>> CreateCraftRecipesListViewModel(IList<IRecipe> list, CraftGroup craftGroup);
        IPlayersListWindowViewModel CreatePlayersListWindowViewModel(Dictionary<long, IEnemyView> enemies, long playerId, string playerName, long skin);
        IRentedChunksListWindowViewModel CreateRentedChunksListWindowViewModel(List<IRentedChunk> rentedChunks);
        IDictionary<ItemCategory, List<ICraftRecipesListViewModel>> UpdateCraftRecipesListViewModel(IDictionary<ItemCategory, List<ICraftRecipesListViewModel>> model);
    }
}
