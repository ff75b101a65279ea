/*
 * Releasable recipe service contract. It exposes all recipes and simple recipes, lookups by recipe
 * id, item id or CraftRecipeType, a Craft action, and a CraftRecipe event that carries an int.
 */
using System;
using System.Collections.Generic;
using Planet.Enums;
using Planet.Model.Craft;
using Zenjector.Interface;

namespace Planet.Controller
{
    public interface ICraftRecipesService : IReleasable
    {
        event Action<int> CraftRecipe;

        List<IRecipe> AllRecipes { get; }

        List<IRecipe> SimpleRecipes { get; }

        void Craft(IRecipe recipe);

        IRecipe GetRecipeById(int recipeId);

        IRecipe GetRecipeByItemId(int itemId);

        List<IRecipe> GetRecipes(CraftRecipeType recipeType);
    }
}
