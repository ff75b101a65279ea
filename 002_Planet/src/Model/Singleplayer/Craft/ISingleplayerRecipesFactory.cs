/*
 * Supplies the crafting and furnace recipe lists used in singleplayer, in protocol message form.
 */
using System.Collections.Generic;
using protocol;

namespace Planet.Model.Singleplayer.Craft
{
	public interface ISingleplayerRecipesFactory
	{
		List<pCraftingRecipe> CraftRecipes { get; }
		List<pFurnaceRecipe> FurnaceRecipes { get; }
	}
}
