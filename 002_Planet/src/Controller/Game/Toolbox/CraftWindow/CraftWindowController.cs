/*
 * Crafting window controller. It keeps the recipe set for the current craft type and builds
 * grouped recipe lists through a view model factory. When the view's craft button is pressed, it
 * crafts through the recipe service. Show picks the recipe set by craft type; before any Show, the
 * Simple recipes are used. The last list model built is cached so later refreshes update that same
 * grouping. The recipe last selected in the list drives UpdateView.
 */
using System.Collections.Generic;
using Planet.Controller.Entity;
using Planet.Enums;
using Planet.Model.Craft;
using Planet.Model.Inventory;
using Planet.Model.Map.Item;
using Planet.Model.View;
using Planet.Model.View.Game.Toolbox.CraftWindow;
using Planet.View;
using Planet.View.Factory;
using Planet.View.Game.Toolbox.CraftWindow;
using Planet.View.Shared.ToolButton;
using Planet.Controller.Shared.AdsTools;
using Zenjector.Interface;

namespace Planet.Controller.Game.Toolbox.CraftWindow
{
    public class CraftWindowController : ToolboxWindowController, ICraftWindowController
    {
        private readonly ICraftRecipesService _craftRecipesService;
        private readonly IPlayerController _playerController;
        
        private readonly IToolButtonFactory _toolButtonFactory;

        private readonly ICraftWindowView _view;
        private readonly IViewModelFactory _viewModelFactory;
        /// <summary>
        /// Last model built by CreateCraftRecipesListViewModel; refreshes pass it back to the
        /// factory instead of grouping again.
        /// </summary>
        private IDictionary<ItemCategory, List<ICraftRecipesListViewModel>> _craftRecipesListViewModel;
        private CraftRecipeType _craftRecipeType;
        
        private IRecipe _currentRecipe;
        
        private List<IRecipe> _recipes;

        public CraftWindowController(ICraftWindowView view, IViewStack viewStack,
            ICraftRecipesService craftRecipesService, IViewModelFactory viewModelFactory,
            IPlayerController playerController,
            IToolButtonFactory toolButtonFactory, IAdsToolsController adsToolsController)
            : base(view, viewStack, adsToolsController)
        {
            _view = view;
            _craftRecipesService = craftRecipesService;
            _viewModelFactory = viewModelFactory;
            _playerController = playerController;
            _toolButtonFactory = toolButtonFactory;

            _view.CraftButtonClicked += ViewOnCraftButtonClicked;
            _view.CraftTypeButtonClicked += ViewOnCraftTypeButtonClicked;
            _view.RecipeListItemClicked += ViewOnRecipeListItemClicked;

            // Default recipe set until Show picks one by craft type.
            _recipes = _craftRecipesService.SimpleRecipes;
        }

        /// <summary>
        /// Reflects the type from the last Show call; before any Show it reads the field's default
        /// value.
        /// </summary>
        public bool WorkbenchIsOpen
        {
            get
            {
                return _craftRecipeType == CraftRecipeType.All;
            }
        }

        /// <summary>
        /// The recipe set is replaced before the view is shown, and the list always opens on the
        /// Block group. Armor and food group buttons appear for every type except Simple.
        /// </summary>
        public void Show(CraftRecipeType craftRecipeType)
        {
            SetRecipe(craftRecipeType);
            
            ShowView(true);

            var viewModel = CreateCraftRecipesListViewModel(_recipes, CraftGroup.Block);
            _view.SetRecipesList(viewModel);

            _view.ShowArmorCraftButton(craftRecipeType != CraftRecipeType.Simple);
            _view.ShowFoodCraftButton(craftRecipeType != CraftRecipeType.Simple);
        }

        public void UpdateView(bool enableCraftButton = false)
        {
            // Skipped when no recipe is selected or the view is hidden; enableCraftButton is
            // applied either way.
            if (_currentRecipe != null && View.IsShown)
            {
                var craftButtonViewModel = _viewModelFactory.CreateCraftButtonModel(_currentRecipe);
                var listViewModel = _viewModelFactory.UpdateCraftRecipesListViewModel(_craftRecipesListViewModel);
                _view.UpdateView(craftButtonViewModel, listViewModel);
            }

            if (enableCraftButton)
                _view.EnableCraftButton();
        }

        public override IList<IReleasable> Release()
        {
            var releasables = base.Release();
            releasables.Add(_craftRecipesService);
            releasables.Add(_viewModelFactory);

            return releasables;
        }

        /// <summary>
        /// The recipe is checked against the player inventory again before crafting. A failed check
        /// only refreshes the view for the selected recipe and re-enables the craft button.
        /// </summary>
        private void ViewOnCraftButtonClicked(IRecipe recipe)
        {
            if (recipe.CanBeCrafted(_playerController.InventoryController))
            {
                _craftRecipesService.Craft(recipe);
                var craftButtonViewModel = _viewModelFactory.CreateCraftButtonModel(recipe);
                var listViewModel = _viewModelFactory.UpdateCraftRecipesListViewModel(_craftRecipesListViewModel);
                _view.UpdateView(craftButtonViewModel, listViewModel);
            }
            else
                UpdateView(true);
        }

        protected virtual void ViewOnCraftTypeButtonClicked(CraftGroup craftGroup)
        {
            _view.InitializeRecipesList(CreateCraftRecipesListViewModel(_recipes, craftGroup));
        }

        protected virtual void ViewOnRecipeListItemClicked(IRecipe recipe)
        {
            // Stores the clicked recipe even when it is null, so a null click clears the selection
            // and UpdateView stops refreshing.
            if ((_currentRecipe = recipe) == null)
                return;

            _view.UpdateCraftButton(_viewModelFactory.CreateCraftButtonModel(recipe));
        }

        /// <summary>
        /// Every list build goes through here, which overwrites the cached model.
        /// </summary>
        private IDictionary<ItemCategory, List<ICraftRecipesListViewModel>> CreateCraftRecipesListViewModel(
            List<IRecipe> recipes, CraftGroup craftGroup)
        {
            var craftRecipesListViewModel = _viewModelFactory.CreateCraftRecipesListViewModel(recipes, craftGroup);

            _craftRecipesListViewModel = craftRecipesListViewModel;

            return craftRecipesListViewModel;
        }
        
        /// <summary>
        /// Creates six tool buttons named "0" to "5", each bound to the inventory slot of the same
        /// index. The list is filled from all recipes; this cached model is replaced on the next
        /// Show.
        /// </summary>
        public void Initialize()
        {
            var slots = new IToolButton[6];
            for (var i = 0; i < 6; i++)
            {
                slots[i] = _toolButtonFactory.CreateToolButton<IToolButton>(null, i.ToString(),
                    new InventorySlot(i), null);
            }

            var model = CreateCraftRecipesListViewModel(_craftRecipesService.AllRecipes, CraftGroup.Block);
            _view.Initialize(model, slots);
        }

        private void SetRecipe(CraftRecipeType craftRecipeType)
        {
            _craftRecipeType = craftRecipeType;
            // _recipes is what Show and the group buttons build their lists from.
            _recipes = _craftRecipesService.GetRecipes(craftRecipeType);
        }
    }
}
