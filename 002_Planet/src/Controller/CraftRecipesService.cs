using System;
using System.Collections.Generic;
using System.Linq;
using Planet.Enums;
using Planet.Model.Craft;
using Zenjector.Interface;

namespace Planet.Controller
{
    /// <summary>
    /// Crafting recipes built by the recipe factory from the current setup settings. The lists are
    /// built on first use and dropped on Release, so the next use rebuilds them from the settings
    /// then in force (server or single-player).
    /// </summary>
    public class CraftRecipesService : ICraftRecipesService
    {
        private readonly IRecipeFactory _recipeFactory;

        private List<IRecipe> _allRecipes;
        private List<IRecipe> _simpleRecipes;

        public CraftRecipesService(IRecipeFactory recipeFactory)
        {
            _recipeFactory = recipeFactory;
        }

        public event Action<int> CraftRecipe;

        public List<IRecipe> AllRecipes
        {
            get { return _allRecipes ?? (_allRecipes = _recipeFactory.CreateRecipes()); }
        }

        /// <summary>
        /// Recipes that can be crafted in the inventory grid, without a workbench.
        /// </summary>
        public List<IRecipe> SimpleRecipes
        {
            get { return _simpleRecipes ?? (_simpleRecipes = AllRecipes.Where(r => !r.RequiresWorkbench).ToList()); }
        }

        /// <summary>
        /// The crafting itself is done by whoever handles CraftRecipe (the game process sends the
        /// craft action with the recipe id).
        /// </summary>
        public void Craft(IRecipe recipe)
        {
            CraftRecipe?.Invoke(recipe.RecipeId);
        }

        /// <summary>
        /// Returns null when no recipe has this id.
        /// </summary>
        public IRecipe GetRecipeById(int recipeId)
        {
            return AllRecipes.FirstOrDefault(r => r.RecipeId == recipeId);
        }

        /// <summary>
        /// Returns null when no recipe produces this item.
        /// </summary>
        public IRecipe GetRecipeByItemId(int itemId)
        {
            return AllRecipes.FirstOrDefault(r => r.CraftingResult.Item.Id == itemId);
        }

        public List<IRecipe> GetRecipes(CraftRecipeType recipeType)
        {
            return recipeType == CraftRecipeType.All ? AllRecipes : SimpleRecipes;
        }

        public IList<IReleasable> Release()
        {
            CraftRecipe = null;
            _allRecipes = null;
            _simpleRecipes = null;
            return new List<IReleasable>();
        }
    }
}
