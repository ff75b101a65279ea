/*
 * Builds the crafting and furnace recipe lists. As an IReleasable, it also takes part in
 * Zenjector's release handling.
 */
using System.Collections.Generic;
using Zenjector.Interface;

namespace Planet.Model.Craft
{
	public interface IRecipeFactory : IReleasable
	{
		List<IRecipe> CreateFurnaceRecipes();
		List<IRecipe> CreateRecipes();
	}
}
