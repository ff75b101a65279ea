using System.Collections.Generic;
using Planet.Controller.Entity;
using Planet.Enums;
using Planet.Model.Craft;
using Planet.Model.RentChunk;
using Planet.Model.View.Game.Toolbox.CraftWindow;
using Planet.Model.View.Game.Windows.ListWindows.PlayersListWindow;
using Planet.Model.View.Game.Windows.ListWindows.RentedChunksListWindow;
using Planet.View.Entity;
using Zenjector.Interface;

namespace Planet.Model.View
{
    /// <summary>
    /// Builds the view models of the craft window and the players and rented chunks lists. The
    /// craft models count against the player's main inventory: an ingredient shows how many the
    /// player holds, a recipe whether it can be crafted now and how many items it makes.
    /// </summary>
    internal class ViewModelFactory : IViewModelFactory
    {
        private readonly IPlayerController _playerController;

        public ViewModelFactory(IPlayerController playerController)
        {
            _playerController = playerController;
        }

        public IList<ICraftButtonViewModel> CreateCraftButtonModel(IRecipe recipe)
        {
            var inventory = _playerController.InventoryController;
            var model = new List<ICraftButtonViewModel>(recipe.Components.Length);
            foreach (var component in recipe.Components)
            {
                var count = inventory.GetMainInventoryItemCount(component.Item.Id, component.ItemDamage, recipe.CheckMetadata);
                var button = new CraftButtonViewModel();
                button.InitModel(component, count);
                model.Add(button);
            }

            return model;
        }

        /// <summary>
        /// The recipes of the craft group, grouped by the category of what they make, in the
        /// order the categories first appear in the list.
        /// </summary>
        public IDictionary<ItemCategory, List<ICraftRecipesListViewModel>> CreateCraftRecipesListViewModel(
            IList<IRecipe> list, CraftGroup craftGroup)
        {
            var model = new Dictionary<ItemCategory, List<ICraftRecipesListViewModel>>();
            foreach (var recipe in list)
            {
                if (recipe.CraftGroup != craftGroup)
                    continue;

                List<ICraftRecipesListViewModel> recipes;
                if (!model.TryGetValue(recipe.ItemCategory, out recipes))
                    model.Add(recipe.ItemCategory, recipes = new List<ICraftRecipesListViewModel>());

                var item = new CraftRecipesListViewModel();
                InitRecipe(item, recipe);
                recipes.Add(item);
            }

            return model;
        }

        public IPlayersListWindowViewModel CreatePlayersListWindowViewModel(Dictionary<long, IEnemyView> enemies,
            long playerId, string playerName, long skin)
        {
            var model = new PlayersListWindowViewModel(enemies);
            model.InitializeModel(playerId, playerName, skin);
            return model;
        }

        public IRentedChunksListWindowViewModel CreateRentedChunksListWindowViewModel(List<IRentedChunk> rentedChunks)
        {
            return new RentedChunksListWindowViewModel(rentedChunks);
        }

        public IList<IReleasable> Release()
        {
            return null;
        }

        /// <summary>
        /// Counts every recipe of the model again against the inventory as it is now.
        /// </summary>
        public IDictionary<ItemCategory, List<ICraftRecipesListViewModel>> UpdateCraftRecipesListViewModel(
            IDictionary<ItemCategory, List<ICraftRecipesListViewModel>> model)
        {
            if (model == null)
                return null;

            foreach (var recipes in model.Values)
                foreach (var item in recipes)
                    InitRecipe(item, item.Recipe);
            return model;
        }

        private void InitRecipe(ICraftRecipesListViewModel item, IRecipe recipe)
        {
            item.InitModel(recipe, recipe.CanBeCrafted(_playerController.InventoryController), recipe.CraftingResult.StackSize);
        }
    }
}
